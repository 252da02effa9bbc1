/*
 * Toggles the Start_SearchFiles value under the current user's Explorer Advanced key, and keeps
 * the prior value so it can be put back. Execute(true) first saves the current value to
 * Backup.DEFAULT and then writes EFFECT. Execute(false) reloads that saved value through Load,
 * which passes the OS-chosen DEFAULT to BackupUtilities.LoadValue along with the backup.
 */
using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Desktop
{
    internal class NoSearchFilesInStartMenu : IOperation
    {
        private const int EFFECT = 0;
        /// <summary>
        /// Set by the static constructor for each OS; on any OS the constructor does not name, it
        /// stays null.
        /// </summary>
        private static readonly int? DEFAULT;

        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced";
        private const string VALUE_NAME = "Start_SearchFiles";

        static NoSearchFilesInStartMenu()
        {
            switch (OSVersionUtilities.CURRENT_OS)
            {
                case OSType.Win7:
                    DEFAULT = 2;
                    break;
                case OSType.Win2008R2:
                    DEFAULT = 1;
                    break;
                case OSType.WinVista:
                case OSType.Win2008:
                    DEFAULT = null;
                    break;
            }
        }

        /// <summary>
        /// On Win7 and Win2008R2 this is offered only while the Windows Search service is running;
        /// on Vista and 2008 it is always offered; on any other OS it is not.
        /// </summary>
        public bool Enabled { get { return OSFlag.Win7 || OSFlag.Win2008R2 ? ServiceUtilities.IsRunning("Windows Search") : OSFlag.WinVista || OSFlag.Win2008; } }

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
                // The save must come before the write, or the backup would hold EFFECT instead of
                // the user's own value.
                Save(Backup.DEFAULT);
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
            else
            {
                Load(Backup.DEFAULT);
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
            // The as int? cast turns any non-int result into null before it is written back.
            int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME, DEFAULT) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
            return true;
        }
    }
}
