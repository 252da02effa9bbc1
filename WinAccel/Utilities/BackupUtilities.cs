using Microsoft.Win32;
using System.Windows.Forms;
using WinAccel.Categories;
using WinAccel.Properties;

namespace WinAccel.Utilities
{
    static class BackupUtilities
    {
        #region Methods: Get

        /// <summary>
        /// Loads the specified value from the backup.
        /// </summary>
        /// <param name="backup">The backup to load from.</param>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <returns>The value associated with valueName.</returns>
        internal static object LoadValue(Backup backup, RegistryHive root, string keyName, string valueName)
        {
            // The backup entry key is the hive name joined with the key path and the value name.
            // Save and load must build it in the same way for entries to match.
            return backup.ReadValue(CommonUtilities.JoinKey(root.ToString(), keyName, valueName));
        }

        /// <summary>
        /// Loads the specified value from the backup.
        /// </summary>
        /// <param name="backup">The backup to load from.</param>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <param name="defaultValue">A default value to return when the specified value does not exist</param>
        /// <returns>The value associated with valueName.</returns>
        internal static object LoadValue(Backup backup, RegistryHive root, string keyName, string valueName, object defaultValue)
        {
            return backup.ReadValue(CommonUtilities.JoinKey(root.ToString(), keyName, valueName), defaultValue);
        }

        /// <summary>
        /// Loads the specified value from the default backup.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <returns>The value associated with valueName.</returns>
        internal static object LoadValue(RegistryHive root, string keyName, string valueName)
        {
            // These overloads without a backup parameter read from Backup.DEFAULT.
            return LoadValue(Backup.DEFAULT, root, keyName, valueName);
        }

        /// <summary>
        /// Loads the specified value from the default backup.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <param name="defaultValue">A default value to return when the specified value does not exist</param>
        /// <returns>The value associated with valueName.</returns>
        internal static object LoadValue(RegistryHive root, string keyName, string valueName, object defaultValue)
        {
            return LoadValue(Backup.DEFAULT, root, keyName, valueName, defaultValue);
        }

        /// <summary>
        /// Loads the default value in the specified key from the backup.
        /// </summary>
        /// <param name="backup">The backup to load from.</param>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <returns>The default value associated with valueName.</returns>
        internal static object LoadDefaultValue(Backup backup, RegistryHive root, string keyName)
        {
            return LoadValue(backup, root, keyName, null);
        }

        /// <summary>
        /// Loads the default value in the specified key from the backup.
        /// </summary>
        /// <param name="backup">The backup to load from.</param>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="defaultValue">A default value to return when the specified value does not exist</param>
        /// <returns>The default value associated with valueName.</returns>
        internal static object LoadDefaultValue(Backup backup, RegistryHive root, string keyName, object defaultValue)
        {
            return LoadValue(backup, root, keyName, null, defaultValue);
        }

        /// <summary>
        /// Loads the default value in the specified key from the default backup.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <returns>The default value associated with valueName.</returns>
        internal static object LoadDefaultValue(RegistryHive root, string keyName)
        {
            return LoadValue(root, keyName, null);
        }

        /// <summary>
        /// Loads the default value in the specified key from the default backup.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="defaultValue">A default value to return when the specified value does not exist</param>
        /// <returns>The default value associated with valueName.</returns>
        internal static object LoadDefaultValue(RegistryHive root, string keyName, object defaultValue)
        {
            return LoadValue(root, keyName, null, defaultValue);
        }

        #endregion

        #region Methods: Save

        /// <summary>
        /// Saves the specified value into the backup.
        /// </summary>
        /// <param name="backup">The backup to save into.</param>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        internal static void SaveValue(Backup backup, RegistryHive root, string keyName, string valueName)
        {
            // Because GetValue returns null for a missing or unreadable value, null is written
            // into the backup in that case. Loading that entry later deletes the value.
            object value = RegistryUtilities.GetValue(root, keyName, valueName);
            backup.WriteValue(CommonUtilities.JoinKey(root.ToString(), keyName, valueName), value);
        }

        /// <summary>
        /// Saves the specified value into the default backup.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        internal static void SaveValue(RegistryHive root, string keyName, string valueName)
        {
            SaveValue(Backup.DEFAULT, root, keyName, valueName);
        }

        /// <summary>
        /// Saves the default value in the specified key into the backup.
        /// </summary>
        /// <param name="backup">The backup to save into.</param>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        internal static void SaveDefaultValue(Backup backup, RegistryHive root, string keyName)
        {
            SaveValue(backup, root, keyName, null);
        }

        /// <summary>
        /// Saves the default value in the specified key into the default backup.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        internal static void SaveDefaultValue(RegistryHive root, string keyName)
        {
            SaveValue(root, keyName, null);
        }

        #endregion

        /// <summary>
        /// Asks the user for a backup file, confirms the restore, and then restores every item. It
        /// returns false if the user cancels either dialog.
        /// </summary>
        internal static bool OpenRestoreDialog(Item[] items)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The alternative backup folder is used if it exists; otherwise the standard
                // backup folder is used.
                dialog.InitialDirectory = System.IO.Directory.Exists(Constants.ALT_BACKUPS_PATH) ? Constants.ALT_BACKUPS_PATH : Constants.BACKUPS_PATH;
                dialog.Title = Resources.TXT_RestoreDialogTitle;
                dialog.Filter = Resources.TXT_RestoreDialogFilter;
                dialog.FileOk += (sender, e) =>
                {
                    // If the chosen file is named backup.xml, a warning is shown first. Answering
                    // Yes cancels the OK and keeps the dialog open, so the user must confirm by
                    // answering No. The file name comparison is case-sensitive.
                    if (Backup.BACKUP_FILE.Equals(System.IO.Path.GetFileName(dialog.FileName)))
                    {
                        e.Cancel = DialogResult.Yes == MessageUtilities.ShowWarningConfirm(Resources.MSG_RestoreFromDefaultBackup);
                    }
                };
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }

                // The backup is opened before the confirmation so that its path and date can be
                // shown in the confirmation message.
                Backup backup = new Backup(dialog.FileName, true);
                if (DialogResult.Yes != MessageUtilities.ShowConfirm(string.Format(Resources.MSG_RestoreSettings, backup.FilePath, backup.Date)))
                {
                    return false;
                }
                // One item that fails does not stop the restore. Each failure is reported, and the
                // next item is still restored.
                foreach (Item item in items)
                {
                    if (!item.Restore(backup))
                    {
                        MessageUtilities.ShowWarning(string.Format(Resources.MSG_RestoreFailed, item.Category.Label, item.Title));
                    }
                }

                // This success message is shown even when some items failed to restore.
                MessageUtilities.ShowInfo(Resources.MSG_SettingsRestored);
            }
            return true;
        }
    }
}
