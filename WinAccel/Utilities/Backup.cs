/*
 * Stores named settings values in an XML backup file and reads them back with their original
 * types. The constructors resolve the file location, load an existing file or create an empty root
 * stamped with date and product version, and set the Enabled and ReadOnly flags. WriteValue and
 * ReadValue edit one item element per key in the in-memory document, recording the value's runtime
 * type name so ReadValue can rebuild the value. Nothing reaches disk until Save runs, which first
 * checks that the target folder can be written and falls back to an alternate folder if not.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;

using WinAccel.Properties;

namespace WinAccel.Utilities {
    /// <summary>
    /// Backup Information
    /// </summary>
    internal class Backup
    {
        // Predefined Backup directory
        internal static readonly Backup DEFAULT = new Backup(BACKUP_FILE);

        private const string BACKUP_NS_URI = @"http://galvotor.info/backup";

        // The Default Backup Filename
        internal const string BACKUP_FILE = "backup.xml";
        /// <summary>
        /// The placeholder receives the timestamp built by the parameterless constructor, giving
        /// names such as backup_2024-01-31_14h05m09s.xml, one file per second.
        /// </summary>
        private const string BACKUP_FILE_PATTERN = "backup_{0}.xml";

        // The XML Nodes and Attributes
        private const string ELEM_BACKUP = "backup";
        private const string ELEM_ITEM = "item";
        private const string ELEM_VALUE = "value";

        private const string ATTR_DATE    = "date";
        private const string ATTR_VERSION = "version";
        private const string ATTR_KEY     = "key";
        private const string ATTR_TYPE    = "type";

        /// <summary>
        /// Marks a key whose written value was null, so a read can tell a deliberately cleared
        /// value from a key that was never stored.
        /// </summary>
        private const string TYPE_REMOVED = "removed";

        /// <summary>
        /// Holds all items in memory; WriteValue changes only this document, and Save is the only
        /// method that writes it to FilePath.
        /// </summary>
        private XmlDocument doc;

        // Backup status
        internal bool Enabled    { get; private set; }
        internal DateTime Date   { get; private set; }
        internal string FilePath { get; private set; }
        /// <summary>
        /// Set only by the constructor; when true, WriteValue and Save do nothing, so the file on
        /// disk is never changed.
        /// </summary>
        internal bool ReadOnly   { get; private set; }

        /// <summary>
        /// Makes a new Backup File with a timestamped name
        /// </summary>
        internal Backup():this(string.Format(BACKUP_FILE_PATTERN,
                DateTime.Now.ToString("yyyy-MM-dd_HH\\hmm\\mss\\s"))) {}
        
        /// <summary>
        /// Makes a new Read/Write Backup File
        /// </summary>
        /// <param name="file"></param>
        internal Backup(string file):this(file, false) {}

        /// <summary>
        /// Makes a new Backup Read/Write or ReadOnly instance.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="readOnly"></param>
        internal Backup(string file, bool readOnly)
        {
            // Relative names, including BACKUP_FILE and the timestamped name, are placed under the
            // backups folder; a rooted path is used as given.
            FilePath = Path.IsPathRooted(file) ?
                file : Path.Combine(Constants.BACKUPS_PATH, file);
            ReadOnly = readOnly;

            doc = new XmlDocument();
            if(File.Exists(FilePath)) {
                // Enabled follows the load result, so a file that failed to load is never
                // overwritten by Save, even though a fresh root may still be built below.
                Enabled = LoadDocument(doc, FilePath);
                if (doc.DocumentElement != null) {
                    // The date is written and read in the invariant culture, so a change of
                    // regional settings between the two does not alter it.
                    Date = DateTime.Parse(
                            doc.DocumentElement.GetAttribute(ATTR_DATE), CultureInfo.InvariantCulture);
                }
            } else if(!ReadOnly) {
                // A missing file in writable mode is a new backup and may be saved; a missing file
                // in read-only mode leaves Enabled false and the document empty.
                Enabled = true;
            }

            // Runs for a new file or one whose load failed, so WriteValue always has a root
            // element to append to in writable mode.
            if(doc.DocumentElement == null && !ReadOnly) {
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", null, null));
                XmlElement xmlRoot = doc.CreateElement(
                        ELEM_BACKUP, BACKUP_NS_URI);

                Date = DateTime.Now;
                // Uses the invariant culture so the constructor's DateTime.Parse reads the same
                // text back regardless of regional settings.
                xmlRoot.SetAttribute(ATTR_DATE, Date.ToString(CultureInfo.InvariantCulture));
                xmlRoot.SetAttribute(ATTR_VERSION,
                        Application.ProductVersion);
                doc.AppendChild(xmlRoot);
            }
        }

        private static bool LoadDocument(XmlDocument doc, string filename)
        {
            try {
                // Clearing the resolver stops Load from fetching external DTDs or entities
                // referenced by the file.
                doc.XmlResolver = null;
                doc.Load(filename);
                return true;
            } catch(XmlException ex) {
                // Each failure is reported to the user and then falls through to return false
                // instead of propagating.
                MessageUtilities.ShowError(
                        string.Format(Resources.MSG_InvalidXmlFile, filename),
                        ex);
            } catch(PathTooLongException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_FilePathTooLong, filename));
            } catch(UnauthorizedAccessException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_AccessFolderFailed,
                        Path.GetDirectoryName(filename)));
            } catch(System.Security.SecurityException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_AccessFolderFailed,
                        Path.GetDirectoryName(filename)));
            } catch(IOException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_AccessFileFailed, filename));
            }
            return false;
        }

        /// <summary>
        /// Makes sure FilePath can be written before saving; on any listed failure it redirects
        /// FilePath to the alternate backups folder, keeping the file name.
        /// </summary>
        private void InitDirectory()
        {
            try {
                string dir = Path.GetDirectoryName(FilePath);
                if(Directory.Exists(dir)) {
                    // Creating and deleting a randomly named file proves write access to an
                    // existing folder, since existence alone does not.
                    string tmp = Path.Combine(dir, Path.GetRandomFileName());
                    File.Create(tmp).Close();
                    File.Delete(tmp);
                } else {
                    Directory.CreateDirectory(dir);
                }
                return;
            } catch(UnauthorizedAccessException) {
            } catch(PathTooLongException) {
            } catch(IOException) {
            }

            // Change the Target Backup to the Alternation Backup Directory
            FilePath = Path.Combine(Constants.ALT_BACKUPS_PATH,
                    Path.GetFileName(FilePath));
            // Exceptions here are not caught by this method and reach the handlers in Save.
            if(!Directory.Exists(Constants.ALT_BACKUPS_PATH)) {
                Directory.CreateDirectory(Constants.ALT_BACKUPS_PATH);
            }
        }

        /// <summary>
        /// Save the Backup
        /// </summary>
        internal void Save()
        {
            if(ReadOnly) return;
            // Disabled means the existing file could not be loaded, or it was missing in read-only
            // mode.
            if(!Enabled) return;

            try {
                // May change FilePath, so the save target and any error message use the fallback
                // location.
                InitDirectory();
                doc.Save(FilePath);
            } catch(XmlException ex) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_BackupSaveInvalidXML, FilePath), ex);
            } catch(UnauthorizedAccessException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_BackupSavePermissionError, FilePath));
            } catch(DirectoryNotFoundException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_NotFoundFolder,
                        Path.GetDirectoryName(FilePath)));
            } catch(IOException) {
                MessageUtilities.ShowError(string.Format(
                        Resources.MSG_AccessFileFailed, FilePath));
            }
        }

        private static XmlElement GetItemElement(
                XmlElement parent, string key)
        {
            // Returns the first child item whose key matches, so keys are expected to be unique;
            // WriteValue keeps them so by reusing a found element.
            foreach(XmlElement e in XMLUtilities.GetChildElementsByTagName(
                    parent, ELEM_ITEM, BACKUP_NS_URI)) {
                if(e.GetAttribute(ATTR_KEY) == key) {
                    return e;
                }
            }
            return null;
        }

        internal object ReadValue(string key) {
            return ReadValue(key, null);
        }

        /// <summary>
        /// Read from a Backup File
        /// </summary>
        /// <param name="key"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        internal object ReadValue(string key, object defaultValue)
        {
            XmlElement item = GetItemElement(doc.DocumentElement, key);
            if(item == null) {
                return defaultValue;
            }

            string type = item.GetAttribute(ATTR_TYPE);

            // Removed
            if(TYPE_REMOVED == type) {
                // Returns null rather than defaultValue, because the key exists and was explicitly
                // cleared.
                return null;
            }

            // String[]/Object[]
            if(typeof(string[]).FullName == type ||
                    typeof(object[]).FullName == type) {
                // Both array types come back as string[], since every element was stored as text.
                return CollectValues(item);
            }

            // Byte[]
            if(typeof(byte[]).FullName == type) {
                var binValues = new List<byte>();
                foreach(string data in CollectValues(item)) {
                    // Each value element holds one decimal byte, for example byte[]{1,255} is
                    // stored as values "1" and "255" and parsed back into the same array;
                    // non-numeric text makes byte.Parse throw.
                    binValues.Add(byte.Parse(data));
                }
                return binValues.ToArray();
            }

            // Boolean
            if(typeof(bool).FullName == type) {
                // Matches bool.ToString output such as "True", which bool.Parse accepts in any
                // letter case.
                return bool.Parse(item.InnerText);
            }

            // Int32
            if (typeof(int).FullName == type) {
                return int.Parse(item.InnerText);
            }

            // Int64
            if(typeof(long).FullName == type) {
                return long.Parse(item.InnerText);
            }

            // ExpandString
            if(typeof(ExpandString).FullName == type) {
                return new ExpandString(item.InnerText);
            }

            // String
            return item.InnerText;
        }

        /// <summary>
        /// Returns an empty array when the item has no value children, as with an empty array
        /// written by WriteValue.
        /// </summary>
        private static string[] CollectValues(XmlElement item)
        {
            var values = new List<string>();
            foreach(XmlElement e in XMLUtilities.GetChildElementsByTagName(
                    item, ELEM_VALUE, BACKUP_NS_URI)) {
                values.Add(e.InnerText);
            }
            return values.ToArray();
        }

        /// <summary>
        /// Write into a Backup File
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        internal void WriteValue(string key, object value)
        {
            // Read Only?
            if(ReadOnly) return;

            // Look for Existing Element
            XmlElement item = GetItemElement(doc.DocumentElement, key);
            // A new element is not attached yet; the final AppendChild adds it to the root.
            if(item == null) {
                item = doc.CreateElement(ELEM_ITEM, BACKUP_NS_URI);
                item.SetAttribute(ATTR_KEY, key);
            } else {
                // Clears old text or value children so the new value replaces rather than adds to
                // the previous one.
                while(item.HasChildNodes) {
                    item.RemoveChild(item.FirstChild);
                }
            }

            // Specify the Data Type
            if(value == null) {
                item.SetAttribute(ATTR_TYPE, TYPE_REMOVED);
            } else {
                // The full runtime type name, such as System.String[] or System.Int32, is what
                // ReadValue compares against to choose how to parse.
                item.SetAttribute(ATTR_TYPE, value.GetType().FullName);

                // If the Value is an Array,
                if(value is Array) {
                    // Each array element becomes its own value element holding its ToString text,
                    // in array order.
                    foreach(object o in ((Array)value)) {
                        XmlElement valueElem =
                                doc.CreateElement(ELEM_VALUE, BACKUP_NS_URI);
                        valueElem.AppendChild(
                                doc.CreateTextNode(o.ToString()));
                        item.AppendChild(valueElem);
                    }
                } else {
                    // Scalars are stored as their ToString text directly inside the item element.
                    item.AppendChild(doc.CreateTextNode(value.ToString()));
                }
            }

            // Add to the Backup File
            doc.DocumentElement.AppendChild(item);
        }
    }
}
