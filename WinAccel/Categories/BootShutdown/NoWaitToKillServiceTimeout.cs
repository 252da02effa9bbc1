/*
 * Lowers WaitToKillServiceTimeout under HKLM\SYSTEM\CurrentControlSet\Control to the string
 * "5000". Effect reads the stored string and counts the tweak as applied when its number is at
 * most 5000. Execute(true) saves the current value to Backup.DEFAULT and then writes.
 * Execute(false) restores the backed-up string, or the per-OS DEFAULT when the backup is empty.
 */
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.BootShutdown
{
    class NoWaitToKillServiceTimeout : IOperation
    {
        private const string EFFECT = "5000";
        private const RegistryHive ROOT = RegistryHive.LocalMachine;
        private const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control";
        private const string VALUE_NAME = "WaitToKillServiceTimeout";
        /// <summary>
        /// "20000" on Windows 2000 through 2008, "12000" on 7 and 2008 R2. It is null on any other
        /// system because no case assigns it.
        /// </summary>
        private static readonly string DEFAULT;

        static NoWaitToKillServiceTimeout()
        {
            switch ( OSVersionUtilities.CURRENT_OS ) {
                case OSType.Win2000:
                case OSType.WinXP:
                case OSType.Win2003:
                case OSType.WinVista:
                case OSType.Win2008:
                    DEFAULT = @"20000";
                    break;
                case OSType.Win7:
                case OSType.Win2008R2:
                    DEFAULT = @"12000";
                    break;
            }
        }

        #region #Enabled -- 有効か?
        public bool Enabled
        {
            get {
                // Offered only on the NT family.
                return OSFlag.WinNT;
            }
        }
        #endregion #Enabled

        #region #Effect -- 効果が有るか?
        public bool Effect
        {
            get {
                string value = RegistryUtilities.GetValue( ROOT, KEY_NAME, VALUE_NAME ) as string;
                // A missing or empty value is treated as not applied.
                if ( string.IsNullOrEmpty( value ) ) {
                    return false;
                }
                // Compares numerically. For example, "4000" gives 4000 <= 5000 and so true, while
                // "20000" gives false. int.Parse throws on text that is not a number.
                return int.Parse( value ) <= int.Parse( EFFECT );
            }
        }
        #endregion #Effect

        #region #Execute(effect) -- 操作
        public bool Execute( bool effect )
        {
            if ( effect ) {
                Save( Backup.DEFAULT );

                RegistryUtilities.SetValue( ROOT, KEY_NAME, VALUE_NAME, EFFECT );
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
            BackupUtilities.SaveValue( backup, ROOT, KEY_NAME, VALUE_NAME );

            return true;
        }
        #endregion #Save(backup)

        #region #Load(backup) -- 状態を復帰
        public bool Load( Backup backup )
        {
            string value = BackupUtilities.LoadValue( backup, ROOT, KEY_NAME, VALUE_NAME ) as string;
            // An empty or missing backup falls back to the per-OS DEFAULT.
            RegistryUtilities.SetValue( ROOT, KEY_NAME, VALUE_NAME, string.IsNullOrEmpty( value ) ? DEFAULT : value );

            return true;
        }
        #endregion #Load(backup)
        #endregion バックアップ、リストア
    }
}
