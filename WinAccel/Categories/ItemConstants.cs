/*
 * Holds the element and attribute names used in category XML documents, the namespace URI for
 * those documents, and the path of the home page file in the categories folder.
 */
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Xml.XPath;

using WinAccel.Utilities;

namespace WinAccel.Categories
{
    internal static class ItemConstants
    {
        internal const string CATEGORY_NS_URI = "http://galvotor.info/category";

        internal const string ELEM_CATEGORY = "category";
        internal const string ELEM_ITEM = "item";
        internal const string ELEM_TITLE = "title";
        internal const string ELEM_DESCRIPTION = "description";
        internal const string ELEM_OPERATION= "operation";
        internal const string ATTR_LABEL = "label";
        internal const string ATTR_IMAGE = "image";
        internal const string ATTR_TIPS = "tips";
        internal const string ATTR_PRIORITY = "priority";
        internal const string ATTR_SRC = "src";
        internal const string ATTR_NAME = "name";

        /// <summary>
        /// Built once, at type initialization, by joining the categories folder with home.html.
        /// </summary>
        internal static readonly string HOME_FILE_PATH = Path.Combine(Constants.CATEGORIES_PATH, "home.html");
    }
}
