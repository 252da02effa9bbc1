/*
 * Turns off the current user's visual theme by setting ThemeActive to "0", clearing the last theme
 * file and setting VisualFXSetting to 3. Execute(true) first stores the existing values in
 * Backup.DEFAULT, and Execute(false) restores them from there through Load. When the backup holds
 * no usable value, Load falls back to "1", a per-OS theme file chosen once in the static
 * constructor, 0, or the Aero theme path. On Win7 and Win2008R2 only, CurrentTheme is also saved
 * and restored.
 */
namespace WinAccel.Categories.System
{
    using global::System;
    using global::System.IO;
    using global::System.ServiceProcess;

    using Microsoft.Win32;

    using WinAccel.Utilities;

    /// <summary>
    /// デスクトップテーマを無効化する
    /// </summary>
    internal class DisableDesktopTheme : IOperation
    {
        /// <summary>
        /// 有効状態
        /// </summary>
        private const string EFFECT = "0";

        /// <summary>
        /// 通常状態
        /// </summary>
        private const string DEFAULT = "1";

        /// <summary>
        /// ルートキー
        /// </summary>
        private const RegistryHive ROOT = RegistryHive.CurrentUser;

        /// <summary>
        /// テーママネージャキー
        /// </summary>
        private const string KEY_THEME_MANAGER = @"Software\Microsoft\Windows\CurrentVersion\ThemeManager";

        /// <summary>
        /// テーマ有効フラグ値
        /// </summary>
        private const string THEME_ACTIVE = "ThemeActive";

        /// <summary>
        /// 前回適用キー
        /// </summary>
        private const string KEY_LAST_THEME = @"Software\Microsoft\Windows\CurrentVersion\Themes\LastTheme";

        /// <summary>
        /// 前回適用テーマファイル値
        /// </summary>
        private const string THEME_FILE = "ThemeFile";

        /// <summary>
        /// パフォーマンスキー
        /// </summary>
        private const string KEY_VISUAL_EFFECTS = @"Software\Microsoft\Windows\CurrentVersion\Explorer\VisualEffects";

        /// <summary>
        /// VisualFXSetting値
        /// </summary>
        private const string VISUAL_FX_SETTING = "VisualFXSetting";

        /// <summary>
        /// テーマキー
        /// </summary>
        private const string KEY_THEMES = @"Software\Microsoft\Windows\CurrentVersion\Themes";

        /// <summary>
        /// CurrentTheme値
        /// </summary>
        private const string CURRENT_THEME = "CurrentTheme";

        /// <summary>
        /// デフォルトの前回テーマファイル
        /// </summary>
        private static readonly ExpandString DEFAULT_LAST_THEME_FILE;

        /// <summary>
        /// 静的初期化子
        /// </summary>
        static DisableDesktopTheme()
        {
            // Any OS type not listed leaves DEFAULT_LAST_THEME_FILE at null.
            switch (OSVersionUtilities.CURRENT_OS)
            {
                case OSType.WinXP:
                    DEFAULT_LAST_THEME_FILE = new ExpandString(@"%SystemRoot%\resources\themes\Luna.theme");
                    break;
                case OSType.Win2003:
                    DEFAULT_LAST_THEME_FILE = new ExpandString(@"%SystemRoot%\resources\themes\Windows Classic.theme");
                    break;
                case OSType.WinVista:
                    DEFAULT_LAST_THEME_FILE = new ExpandString(@"%SystemRoot%\resources\themes\Aero.theme");
                    break;
                case OSType.Win2008:
                case OSType.Win7:
                case OSType.Win2008R2:
                    // On these systems Load has no fallback theme file, so a missing backup entry
                    // restores null.
                    DEFAULT_LAST_THEME_FILE = null;
                    break;
            }
        }

        /// <summary>
        /// この操作が利用可能かどうかを取得する
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Needs one of the listed OS versions and a running "Themes" service.
                return (OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008
                    || OSFlag.Win7 || OSFlag.Win2008R2) && ServiceUtilities.IsRunning("Themes");
            }
        }

        /// <summary>
        /// 現状の設定を取得する
        /// </summary>
        public bool Effect
        {
            get
            {
                // ThemeActive is compared as the string "0", so the string constants are used here
                // rather than ints.
                return RegistryUtilities.EqualsValue(ROOT, KEY_THEME_MANAGER, THEME_ACTIVE, EFFECT);
            }
        }

        /// <summary>
        /// バックアップを実行する
        /// </summary>
        /// <param name="backup">バックアップ先</param>
        /// <returns>バックアップ成功ならtrue</returns>
        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_THEME_MANAGER, THEME_ACTIVE);
            BackupUtilities.SaveValue(backup, ROOT, KEY_LAST_THEME, THEME_FILE);
            BackupUtilities.SaveValue(backup, ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING);
            // Uses the same OS condition as Load, so CurrentTheme is restored only where it was
            // saved.
            if (OSFlag.Win7 || OSFlag.Win2008R2)
                BackupUtilities.SaveValue(backup, ROOT, KEY_THEMES, CURRENT_THEME);
            return true;
        }

        /// <summary>
        /// リストアーを実行する
        /// </summary>
        /// <param name="backup">バックアップ元</param>
        /// <returns>リストア成功ならtrue</returns>
        public bool Load(Backup backup)
        {
            string value = BackupUtilities.LoadValue(backup, ROOT, KEY_THEME_MANAGER, THEME_ACTIVE) as string;
            // An empty or missing backup value becomes DEFAULT ("1"), which turns the theme back
            // on.
            RegistryUtilities.SetValue(ROOT, KEY_THEME_MANAGER, THEME_ACTIVE, string.IsNullOrEmpty(value) ? DEFAULT : value);
            var expand = BackupUtilities.LoadValue(backup, ROOT, KEY_LAST_THEME, THEME_FILE) as ExpandString;
            // A backup entry that is not an ExpandString is treated as missing and replaced by the
            // per-OS default.
            RegistryUtilities.SetValue(ROOT, KEY_LAST_THEME, THEME_FILE, expand ?? DEFAULT_LAST_THEME_FILE);
            var fxss = BackupUtilities.LoadValue(backup, ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING) as int?;
            // A missing or non-int backup value is written as 0.
            RegistryUtilities.SetValue(ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING, fxss ?? 0);
            if (OSFlag.Win7 || OSFlag.Win2008R2)
            {
                value = BackupUtilities.LoadValue(backup, ROOT, KEY_THEMES, CURRENT_THEME) as string;
                // For example, with windir set to C:\Windows and no saved value, this writes
                // C:\Windows\resources\Themes\aero.theme.
                RegistryUtilities.SetValue(ROOT, KEY_THEMES, CURRENT_THEME,
                    string.IsNullOrEmpty(value) ? Path.Combine(
                        Environment.GetEnvironmentVariable("windir"),
                        @"resources\Themes\aero.theme") : value);
            }
            return true;
        }

        /// <summary>
        /// 設定値を変更する
        /// </summary>
        /// <param name="effect">無効化するならtrue</param>
        /// <returns>変更成功ならtrue</returns>
        public bool Execute(bool effect)
        {
            if (effect)
            {
                // The backup must be taken before the writes below, so that Execute(false) can
                // read the values that were in place before disabling.
                Save(Backup.DEFAULT);
                RegistryUtilities.SetValue(ROOT, KEY_THEME_MANAGER, THEME_ACTIVE, EFFECT);
                // Clears ThemeFile to an empty string instead of deleting the value.
                RegistryUtilities.SetValue(ROOT, KEY_LAST_THEME, THEME_FILE, string.Empty);
                // Written as an int, unlike ThemeActive, which is stored as a string.
                RegistryUtilities.SetValue(ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING, 3);
            }
            else
            {
                // Restores from the backup taken by Execute(true), or the fallbacks if none was
                // taken.
                Load(Backup.DEFAULT);
            }
            return true;
        }
    }
}
