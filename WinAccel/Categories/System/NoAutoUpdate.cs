using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.System
{
    // No Automatic Update Download （P429）
    class NoAutoUpdate : IOperation
    {
        #region Fields

        // 設定内容
        private const int EFFECT = 2;  // ダウンロードのみ(インストールはしない)
        private const int DEFAULT = 4; // 予定されたインストールを行う

        // レジストリのルートキー
        private const RegistryHive ROOT = RegistryHive.LocalMachine;

        // キー名
        private const string KEY_POLICIES = @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate\AU";
        private const string KEY_NAME = @"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update";

        // 値名
        private const string AU_OPTIONS = "AUOptions";
        private const string NO_AUTO_UPDATE = "NoAutoUpdate";

        #endregion

        #region IOperation implementation

        public bool Enabled
        {
            get
            {
                switch (OSVersionUtilities.CURRENT_OS)
                {
                    case OSType.WinVista: 
                    case OSType.Win2008: 
                    case OSType.Win7: 
                    case OSType.Win2008R2: 
                        return ServiceUtilities.IsRunning("Windows Update");
                    case OSType.Win2000: 
                    case OSType.WinXP: 
                    case OSType.Win2003: 
                        return ServiceUtilities.IsRunning("Automatic Updates"); 
                }
                return false;
            }
        }

        public bool Effect
        {
            get
            {
                // 自動更新が無効に設定されている
                if (RegistryUtilities.EqualsValue(ROOT, KEY_POLICIES, NO_AUTO_UPDATE, 1))
                {
                    return false;
                }

                // ダウンロードのみ(インストールはしない)
                if (RegistryUtilities.EqualsValue(ROOT, KEY_POLICIES, AU_OPTIONS, EFFECT))
                {
                    return true;
                }

                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, AU_OPTIONS, EFFECT);
            }
        }

        public bool Execute(bool effect)
        {
            if (effect)
            {
                Save(Backup.DEFAULT);
                if (RegistryUtilities.ExistsValue(ROOT, KEY_POLICIES, AU_OPTIONS))
                    RegistryUtilities.SetValue(ROOT, KEY_POLICIES, AU_OPTIONS, EFFECT);
                else
                    RegistryUtilities.SetValue(ROOT, KEY_NAME, AU_OPTIONS, EFFECT);

                RegistryUtilities.DeleteValue(ROOT, KEY_POLICIES, NO_AUTO_UPDATE);
            }
            else
            {
                Load(Backup.DEFAULT);
            }

            return true;
        }

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_POLICIES, AU_OPTIONS);
            BackupUtilities.SaveValue(backup, ROOT, KEY_POLICIES, NO_AUTO_UPDATE);
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, AU_OPTIONS);
            return true;
        }

        public bool Load(Backup backup)
        {
            int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_POLICIES, AU_OPTIONS) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_POLICIES, AU_OPTIONS, value);

            value = BackupUtilities.LoadValue(backup, ROOT, KEY_POLICIES, NO_AUTO_UPDATE) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_POLICIES, NO_AUTO_UPDATE, value);

            value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, AU_OPTIONS) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, AU_OPTIONS, value ?? DEFAULT);
            return true;
        }

        #endregion
    }
}
