/*
 * Switches the current user's desktop wallpaper off by emptying a registry value, and switches it
 * back from a backup. Effect reads the value, and Execute(true) saves it to the default backup
 * before writing an empty string. Execute(false) hands control to Load, which writes back whatever
 * BackupUtilities returns. Load also passes DEFAULT, the per-OS wallpaper path that the static
 * constructor builds once from resource format strings.
 */
using System;
using System.Text;
using System.Globalization;
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Desktop {
	/// <summary>
	/// 壁紙画像の自動読み込みを無効にする実装クラス
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	internal class NoDisplayWallpaper : IOperation {
		
		/// <summary>
		/// Only HKEY_CURRENT_USER\Control Panel\Desktop, value Wallpaper, is read or written, so
		/// other users' wallpapers are untouched.
		/// </summary>
		private const RegistryHive ROOT = RegistryHive.CurrentUser;
		private const string KEY_NAME = @"Control Panel\Desktop";
		private const string VALUE_NAME = "Wallpaper";
		
		/// <summary>
		/// Created on first access by ResourceManager and reused for every later lookup.
		/// </summary>
		private static global::System.Resources.ResourceManager resourceMan;
		
		/// <summary>
		/// While this stays null, GetString resolves strings with the current UI culture.
		/// </summary>
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		#region 設定先のデフォルト値リスト
		/// <summary>
		/// The value written to turn the wallpaper off; the static constructor sets it to an empty
		/// string.
		/// </summary>
		private static readonly string EFFECT;
		/// <summary>
		/// Stays null for OS types the static constructor's switch does not list, such as Win95,
		/// the NT versions and Unknown.
		/// </summary>
		private static readonly string DEFAULT;
        #endregion

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					// The base name must match the embedded resource name, or every
					// DEFAULT_WALLPAPER_* lookup fails.
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("WinAccel.Categories.Desktop.NoDisplayWallpaper", typeof(NoDisplayWallpaper).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}
		
		/// <summary>
		/// Each DEFAULT_WALLPAPER_* string is used as a format string with one argument; if a
		/// resource is missing, string.Format throws on null and the type fails to initialize.
		/// </summary>
		internal static string DEFAULT_WALLPAPER_2000 {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_2000", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_2003 {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_2003", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_2008 {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_2008", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_2008R2 {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_2008R2", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_7 {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_7", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_9X {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_9X", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_VISTA {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_VISTA", resourceCulture);
			}
		}
		
		internal static string DEFAULT_WALLPAPER_XP {
			get {
				return ResourceManager.GetString("DEFAULT_WALLPAPER_XP", resourceCulture);
			}
		}

        /// <summary>
        /// Runs once, before first use of the type, and picks the format string matching
        /// OSVersionUtilities.CURRENT_OS.
        /// </summary>
        static NoDisplayWallpaper() {

            EFFECT = string.Empty;  // 壁紙を無効にする
            
            switch( OSVersionUtilities.CURRENT_OS ) {
                case OSType.Win7:
                    // Windows 7 fills the format with the roaming application-data folder instead
                    // of the Windows directory.
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_7,
                            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
                    break;
                case OSType.Win2008R2:
                    // If the windir variable is unset, GetEnvironmentVariable returns null and
                    // Format inserts an empty string in its place.
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_2008R2, Environment.GetEnvironmentVariable("windir"));
                    break;
                case OSType.WinVista:
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_VISTA, Environment.GetEnvironmentVariable("windir"));
                    break;
                case OSType.Win2008:
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_2008, Environment.GetEnvironmentVariable("windir"));
                    break;
                case OSType.WinXP:
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_XP, Environment.GetEnvironmentVariable("windir"));
                    break;
                case OSType.Win2003:
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_2003, Environment.GetEnvironmentVariable("windir"));
                    break;
                case OSType.Win2000:
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_2000, Environment.GetEnvironmentVariable("windir"));
                    break;
                // Win98, Win98SE and WinMe share the one 9X string.
                case OSType.Win98:
                case OSType.Win98SE:
                case OSType.WinMe:
                    DEFAULT = string.Format(DEFAULT_WALLPAPER_9X, Environment.GetEnvironmentVariable("windir"));
                    break;
            }
        }

		#region IOperation メンバ

		/// <summary>
		/// このOSで使用可能か<br/>
		/// 全ての環境で使用可能
		/// </summary>
		public bool Enabled {
			get { return OSFlag.Win; }
		}
		
		/// <summary>
		/// 現在の設定値が高速化用か
		/// </summary>
		public bool Effect {
			get {

				// The as cast yields null when the value is absent or not a string, for example a
				// DWORD.
				string value = RegistryUtilities.GetValue(ROOT, KEY_NAME, VALUE_NAME) as string;

				// Both a null read and an empty string count as already applied, so the check is
				// true whether or not the value exists.
				return ( value == null || EFFECT == value );
			}
		}

		/// <summary>
		/// 実行
		/// </summary>
		public bool Execute( bool effect ) {

            // The backup must be taken before the write, or the previous wallpaper path would be
            // lost for a later restore.
            if( effect ) {
                #region 高速化する場合

				// 現在のレジストリを退避
                Save(Backup.DEFAULT);
				
				// 高速化する場合
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
                
                #endregion
            } else{
                #region 標準に戻す場合

				Load( Backup.DEFAULT );

				#endregion
            }

            // Both branches report success; true is always returned.
            return true;
        }

        /// <summary>
        /// レジストリの値をバックアップする
        /// </summary>
		public bool Save(Backup backup) {
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            return true;
        }

        /// <summary>
        /// レジストリの値を復元する
        /// </summary>
		public bool Load(Backup backup) {
			// The as cast turns any non-string backup value into null.
			string value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME, DEFAULT) as string;
			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
			return true;
        }

		#endregion

	}

}
