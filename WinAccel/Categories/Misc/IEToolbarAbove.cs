using System;
using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.Misc
{
    // Restore IE Single-Row Toolbar （P506）
    class IEToolbarAbove : IOperation
    {
        #region Fields

        // 設定内容
        private const int EFFECT = 1;

        // レジストリのルートキー
        private const RegistryHive ROOT = RegistryHive.CurrentUser;

        // キーと値
        private const string KEY_NAME = @"Software\Microsoft\Internet Explorer\Toolbar\WebBrowser";
        private const string VALUE_NAME = "ITBar7Position";

        #endregion

        #region IOperation implementation

        public bool Enabled
        {
            get
            {
                return (OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2)
                    && 7 <= InternetUtilities.IE_VERSION.Major;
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
