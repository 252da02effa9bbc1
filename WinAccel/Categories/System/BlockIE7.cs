/*
 * Sets DoNotAllowIE70 to 1 under HKLM\SOFTWARE\Microsoft\Internet Explorer\Setup\7.0, on XP and
 * 2003 with Internet Explorer older than version 7. Unlike the other operations, Execute does not
 * take a backup. Turning it off deletes the value rather than restoring one. Save and Load only
 * copy the value to and from a given Backup.
 */
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.System
{
    class BlockIE7 : IOperation
    {
        #region 定数
        private const int EFFECT = 1;
        private const RegistryHive ROOT = RegistryHive.LocalMachine;
        private const string KEY_NAME = @"SOFTWARE\Microsoft\Internet Explorer\Setup\7.0";
        private const string VALUE_NAME = "DoNotAllowIE70";
        #endregion 定数

        #region #Enabled -- 有効か?
        public bool Enabled
        {
            get {
                // Once Internet Explorer 7 or later is present, the operation is no longer
                // offered.
                return (OSFlag.WinXP || OSFlag.Win2003) && InternetUtilities.IE_VERSION.Major < 7;
            }
        }
        #endregion #Enabled

        #region #Effect -- 効果が有るか?
        public bool Effect
        {
            get {
                // True only when the stored value equals 1. Missing or other values give false.
                return RegistryUtilities.EqualsValue( ROOT, KEY_NAME, VALUE_NAME, EFFECT );
            }
        }
        #endregion #Effect

        #region #Execute(effect) -- 操作
        public bool Execute( bool effect )
        {
            if ( effect ) {
                RegistryUtilities.SetValue( ROOT, KEY_NAME, VALUE_NAME, EFFECT );
            } else {
                // Removes the value instead of writing 0.
                RegistryUtilities.DeleteValue( ROOT, KEY_NAME, VALUE_NAME );
            }

            return true;
        }
        #endregion #Execute(effect)

        #region バックアップ、リストア
        #region #Save(backup) -- 状態を記録
        public bool Save( Backup backup )
        {
            BackupUtilities.SaveValue( backup, ROOT, KEY_NAME, VALUE_NAME );

            return true;
        }
        #endregion #Save(backup)

        #region #Load(backup) -- 状態を復帰
        public bool Load( Backup backup )
        {
            // Null when the backup entry is missing or is not an int. It is handed to SetValue as
            // it is.
            int? value = BackupUtilities.LoadValue( backup, ROOT, KEY_NAME, VALUE_NAME ) as int?;
            RegistryUtilities.SetValue( ROOT, KEY_NAME, VALUE_NAME, value );

            return true;
        }
        #endregion #Load(backup)
        #endregion バックアップ、リストア
    }
}
