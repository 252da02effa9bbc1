using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.BootShutdown
{
    // NoShowFolderAtLogon No Show Folder Windows at Login
    class NoShowFolderAtLogon : IOperation
    {
        #region Field

        private const int ENABLED = 1;  // 二番煎じしない
        private const int DISABLED = 0; // 二番煎じする(通常はこっち)

        // 注册表的根键
        private const RegistryHive ROOT = RegistryHive.CurrentUser;

        // 项
        private const string KEY_EXPLORER_ADVANCED = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced";
        private const string KEY_POLICIES_EXPLORER = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";

        // 值
        private const string PERSIST_BROWSERS = "PersistBrowsers";
        private const string NO_SAVE_SETTINGS = "NoSaveSettings";

        private static readonly bool INSTALLED_IE6_OR_LATER = 6 <= InternetUtilities.IE_VERSION.Major;

        #endregion

        #region IOperation implementation

        public bool Enabled
        {
            get
            {
                return OSFlag.Win;
            }
        }

        public bool Effect
        {
            get
            {
                if (INSTALLED_IE6_OR_LATER)
                    return RegistryUtilities.EqualsValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS, ENABLED)
                        || !RegistryUtilities.EqualsValue(ROOT, KEY_EXPLORER_ADVANCED, PERSIST_BROWSERS, ENABLED);

                return RegistryUtilities.EqualsValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS, ENABLED);
            }
        }

        public bool Execute(bool effect)
        {
            if (INSTALLED_IE6_OR_LATER)
            {
                if (effect)
                {
                    Load(Backup.DEFAULT);
                }
                else
                {
                    Save(Backup.DEFAULT);
                    if (RegistryUtilities.ExistsValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS))
                        RegistryUtilities.SetValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS, DISABLED);
                    RegistryUtilities.SetValue(ROOT, KEY_EXPLORER_ADVANCED, PERSIST_BROWSERS, ENABLED);
                }
            }
            else
            {
                if (effect)
                    RegistryUtilities.SetValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS, ENABLED);
                else
                    RegistryUtilities.DeleteValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS);
            }
            return true;
        }

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS);
            if (INSTALLED_IE6_OR_LATER) BackupUtilities.SaveValue(backup, ROOT, KEY_EXPLORER_ADVANCED, PERSIST_BROWSERS);
            return true;
        }

        public bool Load(Backup backup)
        {
            int? ret = BackupUtilities.LoadValue(backup, ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_POLICIES_EXPLORER, NO_SAVE_SETTINGS, ret);

            if (INSTALLED_IE6_OR_LATER)
            {
                ret = BackupUtilities.LoadValue(backup, ROOT, KEY_EXPLORER_ADVANCED, PERSIST_BROWSERS) as int?;
                RegistryUtilities.SetValue(ROOT, KEY_EXPLORER_ADVANCED, PERSIST_BROWSERS, ret);
            }
            return true;
        }

        #endregion
    }
}
