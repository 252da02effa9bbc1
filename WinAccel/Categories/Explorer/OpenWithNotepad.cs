/*
 * Adds or removes an "Open with Notepad" verb on the context menu of every file type (the *
 * class). The static constructor picks the target once: HKEY_CLASSES_ROOT directly on Win9x,
 * otherwise the per-user HKCU\Software\Classes tree that Windows merges into HKEY_CLASSES_ROOT.
 * Execute writes the menu label and the command or deletes the verb key, and Save and Load back up
 * and restore those same two default values.
 */
using System.Resources;
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
    /// <summary>
    /// Defined an Open With Notepad item.
    /// </summary>
    internal partial class OpenWithNotepad : IOperation
    {
        /// <summary>
        /// The shell replaces %1 with the path of the right-clicked file.
        /// </summary>
        private const string NOTEPAD_COMMAND = "notepad %1";

        // A key will be used to display in right context menu.
        private const string HKCR_KEY_NOTEPAD = @"*\shell\Open with Notepad";

        // Sub key "command" contains the command that will be executed.
        private const string HKCR_KEY_COMMAND = HKCR_KEY_NOTEPAD + @"\command";

        private static readonly RegistryHive ROOT;
        private static readonly string KEY_NOTEPAD;
        private static readonly string KEY_COMMAND;

        static OpenWithNotepad()
        {
            if (OSFlag.Win9x)
            {
                ROOT = RegistryHive.ClassesRoot;
                KEY_NOTEPAD = HKCR_KEY_NOTEPAD;
                KEY_COMMAND = HKCR_KEY_COMMAND;
            }
            else
            {
                ROOT = RegistryHive.CurrentUser;
                KEY_NOTEPAD = @"Software\Classes\" + HKCR_KEY_NOTEPAD;
                KEY_COMMAND = @"Software\Classes\" + HKCR_KEY_COMMAND;
            }
        }

        #region IOperation Members

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Enabled
        {
            get { return OSFlag.Win; }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Effect
        {
            // Reads through the merged HKEY_CLASSES_ROOT view whatever ROOT is, so a matching
            // machine-wide entry also counts as on. The command must equal NOTEPAD_COMMAND
            // exactly.
            get { return RegistryUtilities.EqualsDefaultValue(RegistryHive.ClassesRoot, HKCR_KEY_COMMAND, NOTEPAD_COMMAND); }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Execute(bool effect)
        {
            if (effect)
            {
                // TXT_OPEN_WITH_NOTEPAD is the menu text shown for the verb.
                RegistryUtilities.SetDefaultValue(ROOT, KEY_NOTEPAD, TXT_OPEN_WITH_NOTEPAD);
                RegistryUtilities.SetDefaultValue(ROOT, KEY_COMMAND, NOTEPAD_COMMAND);
            }
            else
            {
                // Deleting the verb key turns the item off without consulting any backup.
                RegistryUtilities.DeleteKey(ROOT, KEY_NOTEPAD);
            }
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Save(Backup backup)
        {
            BackupUtilities.SaveDefaultValue(backup, ROOT, KEY_NOTEPAD);
            BackupUtilities.SaveDefaultValue(backup, ROOT, KEY_COMMAND);
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Load(Backup backup)
        {
            string value = BackupUtilities.LoadDefaultValue(backup, ROOT, KEY_NOTEPAD) as string; // Maybe null.
            // No saved label means the verb did not exist before, so the key is removed instead of
            // being written empty.
            if (string.IsNullOrEmpty(value))
            {
                RegistryUtilities.DeleteKey(ROOT, KEY_NOTEPAD);
            }
            else
            {
                RegistryUtilities.SetDefaultValue(ROOT, KEY_NOTEPAD, value);

                value = BackupUtilities.LoadDefaultValue(backup, ROOT, KEY_COMMAND) as string; // Don't need check it is null here.
                // The command is written back only after its label, so the two are restored as a
                // pair.
                RegistryUtilities.SetDefaultValue(ROOT, KEY_COMMAND, value);
            }
            return true;
        }

        #endregion
    }
}
