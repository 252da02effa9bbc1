namespace WinAccel.Utilities {
    using System;
	using System.Collections.Generic;
    using System.Xml;


    internal static class XMLUtilities {

        /// <summary>
        /// Only direct children are scanned, unlike GetElementByTagName, which searches all
        /// descendants. Returns an empty array when none match.
        /// </summary>
        internal static XmlElement[] GetChildElementsByTagName(XmlElement elem
                                                              , string localName
                                                              , string namespaceURI)
        {
            List<XmlElement> lst = new List<XmlElement>();
            foreach(XmlNode child in elem.ChildNodes) {
                if(Equals(child, localName, namespaceURI)) {
                    // The cast cannot fail: only XmlElement nodes can match a non-empty local name
                    // together with a namespace.
                    lst.Add((XmlElement)child);
                }
            }
            return lst.ToArray();
        }

        internal static XmlElement GetElementByTagName(XmlElement elem
                                                      , string localName
                                                      , string namespaceURI)
        {
            // Returns the first match in document order at any depth, or null when there is none.
            XmlNodeList nl = elem.GetElementsByTagName(localName, namespaceURI);
            if(0 != nl.Count) {
                return (XmlElement)nl[0];
            }
            return null;
        }

        /// <summary>
        /// Both parts must match exactly; the prefix is ignored and an unqualified element needs an
        /// empty namespace string, not null.
        /// </summary>
        internal static bool Equals(XmlNode node, string localName, string namespaceURI) {
            return (node.LocalName == localName) && (node.NamespaceURI == namespaceURI);
        }

    }

}
