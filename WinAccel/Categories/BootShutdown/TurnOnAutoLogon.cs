using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.BootShutdown
{
    // Turn On Auto-Logon （P493）
    class TurnOnAutoLogon : IOperation
    {
        #region Fields

        // 设定内容
        private const string EFFECT = "1";      // 高速
        private const string NOT_EFFECT = "0";  // 标准

        // 注册表的根键
        private const RegistryHive ROOT = RegistryHive.LocalMachine;

        // 项
        private const string KEY_WIN_LOGON = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";

        // 值
        private const string AUTO_ADMIN_LOGON = "AutoAdminLogon";
        private const string DEFAULT_USER_NAME = "DefaultUserName";
        private const string DEFAULT_DOMAIN_NAME = "DefaultDomainName";
        private const string DEFAULT_PASSWORD = "DefaultPassword";

        #endregion

        #region IOperation implementation

        // NT-only feature.
        public bool Enabled
        {
            get
            {
                return OSFlag.WinNT;
            }
        }

        public bool Effect
        {
            get
            {
                return RegistryUtilities.EqualsValue(ROOT, KEY_WIN_LOGON, AUTO_ADMIN_LOGON, EFFECT);
            }
        }

        public bool Execute(bool effect)
        {
            if (effect)
            {
                using (AutoLogonBox autoLogonBox = new AutoLogonBox())
                {
                    if (global::System.Windows.Forms.DialogResult.OK != autoLogonBox.ShowDialog())
                        return false;

                    RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, DEFAULT_USER_NAME, autoLogonBox.UserName);
                    RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, DEFAULT_DOMAIN_NAME, autoLogonBox.DomainName);
                    RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, DEFAULT_PASSWORD, autoLogonBox.Password);
                    RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, AUTO_ADMIN_LOGON, EFFECT);
                }
            }
            else
            {
                RegistryUtilities.DeleteValue(ROOT, KEY_WIN_LOGON, DEFAULT_PASSWORD);
                RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, AUTO_ADMIN_LOGON, NOT_EFFECT);
            }
            return true;
        }

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_WIN_LOGON, DEFAULT_USER_NAME);
            BackupUtilities.SaveValue(backup, ROOT, KEY_WIN_LOGON, DEFAULT_DOMAIN_NAME);
            BackupUtilities.SaveValue(backup, ROOT, KEY_WIN_LOGON, DEFAULT_PASSWORD);
            BackupUtilities.SaveValue(backup, ROOT, KEY_WIN_LOGON, AUTO_ADMIN_LOGON);
            return true;
        }

        public bool Load(Backup backup)
        {
            string ret = BackupUtilities.LoadValue(backup, ROOT, KEY_WIN_LOGON, DEFAULT_USER_NAME) as string;
            RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, DEFAULT_USER_NAME, ret);

            ret = BackupUtilities.LoadValue(backup, ROOT, KEY_WIN_LOGON, DEFAULT_DOMAIN_NAME) as string;
            RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, DEFAULT_DOMAIN_NAME, ret);

            ret = BackupUtilities.LoadValue(backup, ROOT, KEY_WIN_LOGON, DEFAULT_PASSWORD) as string;
            RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, DEFAULT_PASSWORD, ret);

            ret = BackupUtilities.LoadValue(backup, ROOT, KEY_WIN_LOGON, AUTO_ADMIN_LOGON) as string;
            RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, AUTO_ADMIN_LOGON, ret);
            return true;
        }

        #endregion
    }
}
