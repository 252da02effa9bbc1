using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.System
{
    // Block Installation of Internet Explorer 9 （P430）
    class BlockIE9 : IOperation
    {
        #region Fields

        // 设定内容
        private const int EFFECT = 1;

        // 注册表的根键
        private const RegistryHive ROOT = RegistryHive.LocalMachine;

        // 项
        private const string KEY_NAME = @"SOFTWARE\Microsoft\Internet Explorer\Setup\9.0";

        // 值
        private const string VALUE_NAME = "DoNotAllowIE90";

        #endregion

        #region IOperation implementation

        public bool Enabled
        {
            get
            {
                return (OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2) && InternetUtilities.IE_VERSION.Major < 9;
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
            if (effect)
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            else
                RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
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
