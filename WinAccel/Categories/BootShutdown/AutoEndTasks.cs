using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.BootShutdown
{
    // AutoEndTasks (P331)
    class AutoEndTasks : IOperation
    {
        #region Fields

        // 设定内容
        private const string EFFECT = "1";
        private readonly static string DEFAULT;

        // 注册表的根键
        private const RegistryHive ROOT = RegistryHive.CurrentUser;

        // 项和值
        private const string KEY_NAME = @"Control Panel\Desktop";
        private const string VALUE_NAME = "AutoEndTasks";

        static AutoEndTasks()
        {
            switch (OSVersionUtilities.CURRENT_OS)
            {
                case OSType.Win2000:
                case OSType.WinXP:
                case OSType.Win2003:
                    DEFAULT = "0";
                    break;
                case OSType.WinVista:
                case OSType.Win2008:
                case OSType.Win7:
                case OSType.Win2008R2:
                    // Vista以降は、値を削除するのが既定。
                    // 存在しないなら、作成して何か値を設定するのは筋が悪いので。
                    DEFAULT = null;
                    break;
            }
        }

        #endregion

        #region IOperation implementation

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
            string ret = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as string;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, ret);
            return true;
        }

        #endregion
    }
}
