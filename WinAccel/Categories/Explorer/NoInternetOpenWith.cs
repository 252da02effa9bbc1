/*
 * Sets the NoInternetOpenWith policy value for the current user to 1. Turning it off deletes the
 * value instead of restoring a backup. Save and Load copy the value to and from a given Backup,
 * with no fallback default.
 */
using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
    internal class NoInternetOpenWith : IOperation
    {
        private const int EFFECT = 1;

        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
        private const string VALUE_NAME = "NoInternetOpenWith";

        /// <summary>
        /// Offered only on XP, 2003, Vista, 2008, 7 and 2008R2.
        /// </summary>
        public bool Enabled { get { return OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2; } }

        public bool Effect
        {
            get
            {
                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
        }

        public bool Execute(bool effect)
        {
            if (effect)
            {
                // Writing EFFECT here does not save the earlier value first, so turning the effect
                // off removes the value entirely.
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
            else
            {
                RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
            }
            return true;
        }

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            return true;
        }

        public bool Load(Backup backup)
        {
            // Any stored value that is not an int becomes null through the as int? cast.
            int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
            return true;
        }
    }
}
