/*
 * Empties the default value of the "Compress old files" disk-cleanup handler key under HKLM, on
 * Windows 2000, XP and 2003. Execute(true) saves the current value to Backup.DEFAULT before
 * writing the empty string. Execute(false) restores the backed-up value, or the fixed GUID string
 * DEFAULT when the backup has none.
 */
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Misc
{
    class ExcludeCompressOldFiles : IOperation
    {
        private static readonly string EFFECT = "";
        private const string DEFAULT = @"{B50F5260-0C21-11D2-AB56-00A0C9082678}";
        private const RegistryHive ROOT = RegistryHive.LocalMachine;
        private const string KEY_NAME = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\VolumeCaches\Compress old files";

        #region #Enabled -- 有効か?
        public bool Enabled
        {
            get {
                return OSFlag.Win2000 || OSFlag.WinXP || OSFlag.Win2003;
            }
        }
        #endregion #Enabled

        #region #Effect -- 効果が有るか?
        public bool Effect
        {
            get {
                string value = RegistryUtilities.GetDefaultValue( ROOT, KEY_NAME ) as string;
                // Both a missing value and an empty one count as applied.
                return value == null || EFFECT == value;
            }
        }
        #endregion #Effect

        #region #Execute(effect) -- 操作
        public bool Execute( bool effect )
        {
            if ( effect ) {
                Save( Backup.DEFAULT );

                RegistryUtilities.SetDefaultValue( ROOT, KEY_NAME, EFFECT );
            } else {
                Load( Backup.DEFAULT );
            }

            return true;
        }
        #endregion #Execute(effect)

        #region バックアップ、リストア
        #region #Save(backup) -- 状態を記録
        public bool Save( Backup backup )
        {
            BackupUtilities.SaveDefaultValue( backup, ROOT, KEY_NAME );

            return true;
        }
        #endregion #Save(backup)

        #region #Load(backup) -- 状態を復帰
        public bool Load( Backup backup )
        {
            string value = BackupUtilities.LoadDefaultValue( backup, ROOT, KEY_NAME ) as string;
            // The ?? falls back to the fixed GUID string when the backup has no value.
            RegistryUtilities.SetDefaultValue( ROOT, KEY_NAME, value ?? DEFAULT );

            return true;
        }
        #endregion #Load(backup)
        #endregion バックアップ、リストア
    }
}
