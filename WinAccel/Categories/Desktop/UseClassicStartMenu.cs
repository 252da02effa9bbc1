/*
 * Switches one per-user policy value on or off: Effect reads it, Execute writes 1 or removes it,
 * and Save stores its current value in a Backup so that Load can put back the state seen at save
 * time.
 */
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Desktop
{
    class UseClassicStartMenu : IOperation
    {
        const int EFFECT = 1;
        const RegistryHive ROOT = RegistryHive.CurrentUser;
        const string KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
        const string VALUE_NAME = "NoSimpleStartMenu";

        public bool Enabled { get { return OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2; } }

        /// <summary>
        /// True only when the stored value equals the int 1; a missing value or key gives false.
        /// </summary>
        public bool Effect { get { return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT); } }

        public bool Execute(bool effect)
        {
            if (effect)
            {
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
            else
            {
                // Turning off deletes the value instead of writing 0.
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
            // A backup entry that is missing or not an int becomes null, and SetValue then deletes
            // the registry value.
            int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
            return true;
        }

        #endregion
    }
}
