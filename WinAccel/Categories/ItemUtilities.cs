/*
 * Builds the program's category list from XML files found anywhere under
 * Constants.CATEGORIES_PATH. Load finds the files, and _Load opens each one and hands its first
 * category element to ParseCategory. ParseCategory reads the category's attributes and passes each
 * item element to ParseItem, which creates the item's IOperation by reflection. Problems are
 * reported through MessageUtilities and the affected file, category or item is skipped, so one bad
 * file does not stop the rest from loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Xml;
using WinAccel.Properties;
using WinAccel.Utilities;

namespace WinAccel.Categories
{
    internal static class ItemUtilities
    {
        private const string XML_FILE_PATTERN = "*.xml";

        /// <summary>
        /// Loads all items from the specific direcotry.
        /// </summary>
        /// <returns></returns>
        internal static IList<Category> Load()
        {
            string[] files = null;
            try
            {
                // SearchOption.AllDirectories means category files in nested folders are found
                // too.
                files = Directory.GetFiles(Constants.CATEGORIES_PATH, XML_FILE_PATTERN, SearchOption.AllDirectories);
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_AccessFolderFailed, Constants.CATEGORIES_PATH));
                // Each of these directory failures shows a message and returns an empty list
                // instead of throwing.
                return new Category[0];
            }
            catch (PathTooLongException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_FolderPathTooLong, Constants.CATEGORIES_PATH));
                return new Category[0];
            }
            catch (DirectoryNotFoundException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_NotFoundFolder, Constants.CATEGORIES_PATH));
                return new Category[0];
            }

            // Reaching here means the folder was readable; finding no XML files is only a warning.
            if (files.Length == 0)
            {
                MessageUtilities.ShowWarning(Resources.MSG_NotExistItemFile);
                return new Category[0];
            }

            List<Category> categories = new List<Category>();
            foreach (string file in files)
            {
                // A file that fails to parse returns null and is left out.
                Category category = _Load(file);
                if (category != null)
                {
                    categories.Add(category);
                }
            }

            // The order comes from Category's own comparison.
            categories.Sort();

            // A read-only wrapper, so callers cannot add or remove categories.
            return categories.AsReadOnly();
        }

        private static Category _Load(string file)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreWhitespace = true;
            settings.IgnoreComments = true;

            // The settings skip whitespace and comments, so Read stops only on nodes that matter.
            XmlReader reader = XmlReader.Create(file, settings);

            try
            {
                while (reader.Read())
                {
                    // Only the first category element in a file is used; anything after it is
                    // ignored.
                    if (reader.NodeType.Equals(XmlNodeType.Element) && IsElement(reader, ItemConstants.ELEM_CATEGORY))
                    {
                        // ReadSubtree limits ParseCategory to this element. Returning from here
                        // still runs the finally block that closes the reader.
                        return ParseCategory(reader.ReadSubtree(), file);
                    }
                }
            }
            catch (XmlException e)
            {
                // A malformed file is reported by its name, and null is returned for it.
                MessageUtilities.ShowError(
                    string.Format(Resources.MSG_InvalidXmlFile, new FileInfo(file).Name),
                    file,
                    e);
            }
            finally
            {
                // Closing the reader releases the file on every path.
                reader.Close();
            }
            return null;
        }

        private static Category ParseCategory(XmlReader reader, string file)
        {
            // The first Read puts the subtree reader on the category element itself, so its
            // attributes are read here and the method returns during this first pass. An empty
            // subtree gives null.
            while (reader.Read())
            {
                string label = reader.GetAttribute(ItemConstants.ATTR_LABEL);
                string tips = reader.GetAttribute(ItemConstants.ATTR_TIPS);
                float priority = 1f; // Default: 1.
                string value = reader.GetAttribute(ItemConstants.ATTR_PRIORITY);
                if (value != null)
                {
                    try
                    {
                        // Parsed in the invariant culture, so "1.5" reads the same under any
                        // locale; on failure the priority stays 1.
                        priority = float.Parse(value, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException e)
                    {
                        MessageUtilities.ShowError(string.Format(Resources.MSG_NotNumber, value), file, e);
                    }
                    catch (OverflowException e)
                    {
                        MessageUtilities.ShowError(string.Format(Resources.MSG_TooSmallOrLarge, value), file, e);
                    }
                }

                Image image = null;
                // Image paths and item description paths are resolved against the folder that
                // holds the XML file.
                string directory = Directory.GetParent(file).FullName;
                value = reader.GetAttribute(ItemConstants.ATTR_IMAGE);
                if (value != null)
                {
                    try
                    {
                        // If any of the caught load failures occurs, it is reported and the
                        // category keeps a null image.
                        image = Image.FromFile(Path.Combine(directory, value));
                    }
                    catch (OutOfMemoryException e)
                    {
                        MessageUtilities.ShowError(string.Format(Resources.MSG_InvalidImage, value), file, e);
                    }
                    catch (FileNotFoundException e)
                    {
                        MessageUtilities.ShowError(string.Format(Resources.MSG_NotExistFile, value), file, e);
                    }
                    catch (ArgumentException e)
                    {
                        MessageUtilities.ShowError(string.Format(Resources.MSG_InvalidFilePath, value), file, e);
                    }
                    catch (NotSupportedException e)
                    {
                        MessageUtilities.ShowError(string.Format(Resources.MSG_InvalidPathFormat, value), file, e);
                    }
                }

                Category category = new Category(directory, label, tips, image, priority);

                // Reads on through the rest of the subtree; items for which ParseItem returns null
                // are dropped.
                while (reader.Read())
                {
                    if (reader.NodeType.Equals(XmlNodeType.Element) && IsElement(reader, ItemConstants.ELEM_ITEM))
                    {
                        Item item = ParseItem(reader.ReadSubtree(), category);
                        if (item != null)
                        {
                            category.AddItem(item);
                        }
                    }
                }

                return category;
            }
            return null;
        }

        private static Item ParseItem(XmlReader reader, Category category)
        {
            string title = null;
            string description = null;
            IOperation operation = null;

            // If an element appears more than once, the last one read wins. An absent element
            // leaves its title, description or operation null.
            while (reader.Read())
            {
                if (reader.NodeType.Equals(XmlNodeType.Element))
                {
                    if (IsElement(reader, ItemConstants.ELEM_TITLE))
                    {
                        title = reader.ReadString();
                    }
                    else if (IsElement(reader, ItemConstants.ELEM_DESCRIPTION))
                    {
                        string value = reader.GetAttribute(ItemConstants.ATTR_SRC); // Assert value maybe empty string.
                        // An empty or missing src gives a null description rather than the bare
                        // directory path.
                        description = string.IsNullOrEmpty(value) ? null : Path.Combine(category.Directory, value);
                    }
                    else if (IsElement(reader, ItemConstants.ELEM_OPERATION))
                    {
                        string value = reader.GetAttribute(ItemConstants.ATTR_NAME);
                        if (value != null)
                        {
                            // The name must be a full type name in this assembly, for example
                            // WinAccel.Categories.Explorer.OpenWithNotepad, and the type is
                            // created with its parameterless constructor.
                            Type type = Assembly.GetExecutingAssembly().GetType(value);
                            operation = type == null ? null : Activator.CreateInstance(type) as IOperation;
                            // This covers both an unknown name and a type that does not implement
                            // IOperation; in either case the whole item is rejected.
                            if (operation == null)
                            {
                                MessageUtilities.ShowWarning(string.Format(Resources.MSG_InvalidIOperationImpl, value));
                                return null;
                            }
                        }
                    }
                }
            }

            // An item without an operation element is still built, with a null operation.
            return new Item(category, title, description, operation);
        }

        private static bool IsElement(XmlReader reader, string name)
        {
            // Comparing the local name and namespace URI means any prefix works, and elements of
            // the same name from other namespaces are ignored.
            return reader.LocalName == name && ItemConstants.CATEGORY_NS_URI == reader.NamespaceURI;
        }
    }
}
