using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.Desktop
{
    // No Switch to Secure Desktop （P502）
    class NoSwitchToSecureDesktop : IOperation
    {
        #region Fields

        // 設定内容
        private const int EFFECT = 0;
        private const int DEFAULT = 1;

        // レジストリのルートキー
        private const RegistryHive ROOT = RegistryHive.LocalMachine;

        // キー名
        private const string KEY_NAME = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";

        // 値名
        private const string VALUE_NAME = "PromptOnSecureDesktop";

        #endregion

        #region IOperation implementation

        public bool Enabled
        {
            get
            {
                return OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2;
            }
        }

        public bool Effect
        {
            get
            {
                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
        }

        public bool Execute(bool effect)
        {
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, effect ? EFFECT : DEFAULT);
            return true;
        }

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            return true;
        }

        public bool Load(Backup backup)
        {
            int? ret = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, ret);
            return true;
        }

        #endregion
    }
}
