/*
 * Silences the Windows startup, exit, logon and logoff sounds. It writes an empty string to the
 * default value of each event's .Current key under HKCU\AppEvents\Schemes and sets the scheme
 * default to ".Current". On Vista, 2008, 7 and 2008 R2 it also sets DisableStartupSound to 1 under
 * HKLM. The static constructor chooses per OS which events apply, the fallback sounds (read from
 * each event's .Default subkey when the type loads) and the fallback scheme name. Execute(true)
 * saves the current state to Backup.DEFAULT before writing. Execute(false) restores through Load,
 * using those fallbacks where the backup holds nothing.
 */
using System;
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.BootShutdown
{
    class NoStartExitSound : IOperation
    {
        // ルートキー
        private const RegistryHive HKCU = RegistryHive.CurrentUser;
        private const RegistryHive HKLM = RegistryHive.LocalMachine;

        // サウンド・ディレクトリ名
        private const string KEY_SCHEMES = @"AppEvents\Schemes";
        /// <summary>
        /// Relative to HKCU. The static constructor later turns these into their \.Current subkeys.
        /// </summary>
        private const string KEY_EXIT = KEY_SCHEMES + @"\Apps\.Default\SystemExit";
        private const string KEY_START = KEY_SCHEMES + @"\Apps\.Default\SystemStart";
        private const string KEY_LOGOFF = KEY_SCHEMES + @"\Apps\.Default\WindowsLogoff";
        private const string KEY_LOGON = KEY_SCHEMES + @"\Apps\.Default\WindowsLogon";

        // レジストリ
        private const string KEY_BOOT_ANIMATION = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Authentication\LogonUI\BootAnimation";
        private const string DISABLE_STARTUP_SOUND = "DisableStartupSound";
        private const int DISABLE_STARTUP = 1;

        // 警告音なし
        private static readonly string EFFECT = "";

        // デフォルトのスキーマ名
        private static readonly string DEFAULT_SCHEME;

        // サウンドのキー名
        private static readonly string[] CURRENT_KEYS;
        /// <summary>
        /// Parallel to CURRENT_KEYS: DEFAULT_KEYS[i] is the fallback for CURRENT_KEYS[i]. On Win98,
        /// for example, there are two entries: the start sound's .Default value, and null for exit.
        /// </summary>
        private static readonly object[] DEFAULT_KEYS;

        // ブート時のサウンドを持つか
        private static readonly bool HAS_START_UP_SOUND;

        static NoStartExitSound()
        {
            switch ( OSVersionUtilities.CURRENT_OS ) {
                case OSType.Win98:
                case OSType.Win98SE:
                case OSType.WinMe:
                    DEFAULT_SCHEME = @".Current";
                    CURRENT_KEYS = new string[] { KEY_START, KEY_EXIT };
                    // Read when the type loads, so the values are captured before any Execute call
                    // writes to these keys.
                    DEFAULT_KEYS = new object[] { GetDefaultSound( KEY_START ), null };
                    break;
                case OSType.Win2000:
                    DEFAULT_SCHEME = null;
                    CURRENT_KEYS = new string[] { KEY_START, KEY_EXIT };
                    DEFAULT_KEYS = new object[] { GetDefaultSound( KEY_START ), EFFECT };
                    break;
                case OSType.WinXP:
                    DEFAULT_SCHEME = @".current";
                    CURRENT_KEYS = new string[] { KEY_START, KEY_EXIT, KEY_LOGON, KEY_LOGOFF };
                    DEFAULT_KEYS = new object[] { GetDefaultSound( KEY_START ), GetDefaultSound( KEY_EXIT ), GetDefaultSound( KEY_LOGON ), GetDefaultSound( KEY_LOGOFF ) };
                    break;
                case OSType.Win2003:
                    DEFAULT_SCHEME = @".current";
                    CURRENT_KEYS = new string[] { KEY_START, KEY_EXIT, KEY_LOGON, KEY_LOGOFF };
                    DEFAULT_KEYS = new object[] { GetDefaultSound( KEY_START ), EFFECT, EFFECT, EFFECT };
                    break;
                case OSType.WinVista:
                    DEFAULT_SCHEME = @".current";
                    // SystemStart is left out here; the HKLM DisableStartupSound flag covers it.
                    CURRENT_KEYS = new string[] { KEY_EXIT, KEY_LOGON, KEY_LOGOFF };
                    DEFAULT_KEYS = new object[] { GetDefaultSound( KEY_EXIT ), GetDefaultSound( KEY_LOGON ), GetDefaultSound( KEY_LOGOFF ) };
                    HAS_START_UP_SOUND = true;
                    break;
                case OSType.Win2008:
                case OSType.Win7:
                case OSType.Win2008R2:
                    DEFAULT_SCHEME = @".Default";
                    CURRENT_KEYS = new string[] { KEY_EXIT, KEY_LOGON, KEY_LOGOFF };
                    DEFAULT_KEYS = new object[] { GetDefaultSound( KEY_EXIT ), GetDefaultSound( KEY_LOGON ), GetDefaultSound( KEY_LOGOFF ) };
                    HAS_START_UP_SOUND = true;
                    break;
                case OSType.WinNT3_51:
                case OSType.WinNT4_0:
                default:
                    // On NT 3.51, NT 4.0 and unlisted systems, this leaves DEFAULT_SCHEME,
                    // CURRENT_KEYS and DEFAULT_KEYS null and HAS_START_UP_SOUND false. It also
                    // skips the suffix step below.
                    return;
            }

            // For example, AppEvents\Schemes\Apps\.Default\SystemExit becomes
            // AppEvents\Schemes\Apps\.Default\SystemExit\.Current.
            CURRENT_KEYS = CommonUtilities.AppendSuffix( @"\.Current", CURRENT_KEYS );
        }

        private static object GetDefaultSound( string key )
        {
            // Returns the default value of the event's .Default subkey under HKCU.
            return RegistryUtilities.GetDefaultValue( HKCU, key + @"\.Default" );
        }

        #region #Enabled -- 有効か?
        public bool Enabled
        {
            get {
                // On XP and later, the result depends on whether the Windows Audio service is
                // running. On earlier systems it returns OSFlag.Win.
                if ( OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2 ) {
                    // Windows Audio サービスが無くては効かない
                    return ServiceUtilities.IsRunning( "Windows Audio" );
                }

                return OSFlag.Win;
            }
        }
        #endregion #Enabled

        #region #Effect -- 効果が有るか?
        public bool Effect
        {
            get {
                // Where the HKLM flag applies, Effect is false unless that flag equals 1.
                if ( HAS_START_UP_SOUND && ! RegistryUtilities.EqualsValue( HKLM, KEY_BOOT_ANIMATION, DISABLE_STARTUP_SOUND, DISABLE_STARTUP ) ) {
                    return false;
                }

                foreach ( string key in CURRENT_KEYS ) {
                    object value = RegistryUtilities.GetDefaultValue( HKCU, key );
                    // A missing value counts as silent. Any other value that is not the empty
                    // string means a sound is still assigned.
                    if ( value != null && ! value.Equals( EFFECT ) )
                        return false;
                }

                return true;
            }
        }
        #endregion #Effect

        #region #Execute(effect) -- 操作
        public bool Execute( bool effect )
        {
            if ( effect ) {
                // Saves first, so that Execute(false) can put back what was there.
                Save( Backup.DEFAULT );

                foreach ( string key in CURRENT_KEYS ) {
                    RegistryUtilities.SetDefaultValue( HKCU, key, EFFECT );
                }
                RegistryUtilities.SetDefaultValue( HKCU, KEY_SCHEMES, @".Current" );

                if ( HAS_START_UP_SOUND ) {
                    RegistryUtilities.SetValue( HKLM, KEY_BOOT_ANIMATION, DISABLE_STARTUP_SOUND, DISABLE_STARTUP );
                }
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
            foreach ( string key in CURRENT_KEYS ) {
                BackupUtilities.SaveDefaultValue( backup, HKCU, key );
            }
            BackupUtilities.SaveDefaultValue( backup, HKCU, KEY_SCHEMES );

            if ( HAS_START_UP_SOUND ) {
                BackupUtilities.SaveValue( backup, HKLM, KEY_BOOT_ANIMATION, DISABLE_STARTUP_SOUND );
            }

            return true;
        }
        #endregion #Save(backup)

        #region #Load(backup) -- 状態を復帰
        public bool Load( Backup backup )
        {
            // Restores each event by index, falling back to DEFAULT_KEYS[i] when the backup lacks
            // it.
            for ( int i = 0; i < CURRENT_KEYS.Length; ++i ) {
                object value = BackupUtilities.LoadDefaultValue( backup, HKCU, CURRENT_KEYS[i], DEFAULT_KEYS[i] );
                RegistryUtilities.SetDefaultValue( HKCU, CURRENT_KEYS[i], value );
            }

            // The "as string" cast yields null for a non-string entry, and that null is passed on
            // to SetDefaultValue.
            string scheme = BackupUtilities.LoadDefaultValue( backup, HKCU, KEY_SCHEMES, DEFAULT_SCHEME ) as string;
            RegistryUtilities.SetDefaultValue( HKCU, KEY_SCHEMES, scheme );

            if ( HAS_START_UP_SOUND ) {
                // Yields null when the backup entry is missing or is not an int. The result is
                // passed to SetValue as it is.
                int? value = BackupUtilities.LoadValue( backup, HKLM, KEY_BOOT_ANIMATION, DISABLE_STARTUP_SOUND ) as int?;
                RegistryUtilities.SetValue( HKLM, KEY_BOOT_ANIMATION, DISABLE_STARTUP_SOUND, value );
            }

            return true;
        }
        #endregion #Load(backup)
        #endregion バックアップ、リストア
    }
}
