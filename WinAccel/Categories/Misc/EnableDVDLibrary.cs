using Microsoft.Win32;
using WinAccel.Utilities;
namespace WinAccel.Categories.Misc
{
    // Re-Enable DVD Video Display in Windows 7 （P498）
    class EnableDVDLibrary : IOperation
    {
        #region Fields

        // 設定内容
        private const string EFFECT = "Gallery";
        private const string DEFAULT = "Unknown";

        // レジストリのルートキー
        private const RegistryHive ROOT = RegistryHive.CurrentUser;

        // キー名
        private const string KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Media Center\Settings\DvdSettings";

        // 値名
        private const string VALUE_NAME = "ShowGallery";

        #endregion

        #region IOperation implementation

        public bool Enabled
        {
            get
            {
                return OSFlag.WinVista;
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
            {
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
            string value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as string;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, string.IsNullOrEmpty(value) ? DEFAULT : value);
            return true;
        }

        #endregion
    }
}
