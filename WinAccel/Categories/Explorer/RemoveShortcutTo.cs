/*
 * Sets or removes a binary value under the current user's Explorer key, with the same Effect,
 * Execute and backup round trip as the other operations.
 */
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
    class RemoveShortcutTo : IOperation
    {
        /// <summary>
        /// EqualsValue sends array values through ArrayUtilities.Equals, so Effect compares the
        /// stored bytes with these four bytes one by one, not by reference.
        /// </summary>
        static readonly byte[] EFFECT = new byte[4];
        const RegistryHive ROOT = RegistryHive.CurrentUser;
        const string KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Explorer";
        const string VALUE_NAME = "link";

        public bool Enabled { get { return OSFlag.Win; } }

        public bool Effect { get { return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT); } }

        public bool Execute(bool effect)
        {
            if (effect)
            {
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
            else
            {
                RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
            }
            return true;
        }

        #region Save & Load

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            return true;
        }

        public bool Load(Backup backup)
        {
            // A missing or non-binary backup entry becomes null here, which makes SetValue delete
            // the value instead of writing it.
            byte[] value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as byte[];
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
            return true;
        }

        #endregion
    }
}
