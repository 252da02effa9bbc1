namespace WinAccel.Properties {
    using System.Configuration;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The program's settings. Defaults stand in DefaultSettingValue; the user-scoped ones are
    /// saved per user.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("True")]
        public bool IsFirstBoot {
            get {
                return ((bool)(this["IsFirstBoot"]));
            }
            set {
                this["IsFirstBoot"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool IsUpgraded {
            get {
                return ((bool)(this["IsUpgraded"]));
            }
            set {
                this["IsUpgraded"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool ShowUnsupportedSettings {
            get {
                return ((bool)(this["ShowUnsupportedSettings"]));
            }
            set {
                this["ShowUnsupportedSettings"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool UseSystemRestore {
            get {
                return ((bool)(this["UseSystemRestore"]));
            }
            set {
                this["UseSystemRestore"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("True")]
        public bool UseUserNameThread {
            get {
                return ((bool)(this["UseUserNameThread"]));
            }
            set {
                this["UseUserNameThread"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool UseWebApps {
            get {
                return ((bool)(this["UseWebApps"]));
            }
            set {
                this["UseWebApps"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool SetUseWebApps {
            get {
                return ((bool)(this["SetUseWebApps"]));
            }
            set {
                this["SetUseWebApps"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("640, 480")]
        public Size MainForm_Size {
            get {
                return ((Size)(this["MainForm_Size"]));
            }
            set {
                this["MainForm_Size"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("0, 0")]
        public Point MainForm_DesktopLocation {
            get {
                return ((Point)(this["MainForm_DesktopLocation"]));
            }
            set {
                this["MainForm_DesktopLocation"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("113")]
        public int SettingPanel_SplitterDistance {
            get {
                return ((int)(this["SettingPanel_SplitterDistance"]));
            }
            set {
                this["SettingPanel_SplitterDistance"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DefaultSettingValueAttribute("False")]
        public bool CategoryPanel_ScrollVisible {
            get {
                return ((bool)(this["CategoryPanel_ScrollVisible"]));
            }
            set {
                this["CategoryPanel_ScrollVisible"] = value;
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("640, 480")]
        public Size MainForm_DefaultSize {
            get {
                return ((Size)(this["MainForm_DefaultSize"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("480, 360")]
        public Size MainForm_MinimumSize {
            get {
                return ((Size)(this["MainForm_MinimumSize"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("Control")]
        public Color MainForm_BackColor {
            get {
                return ((Color)(this["MainForm_BackColor"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("MS UI Gothic, 9pt")]
        public Font MainForm_Font {
            get {
                return ((Font)(this["MainForm_Font"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("MS UI Gothic, 9pt")]
        public Font StatusBar_Font {
            get {
                return ((Font)(this["StatusBar_Font"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("MS UI Gothic, 9pt")]
        public Font Button_Font {
            get {
                return ((Font)(this["Button_Font"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("MS UI Gothic, 9pt")]
        public Font CategoryButton_Font {
            get {
                return ((Font)(this["CategoryButton_Font"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("MS UI Gothic, 9pt")]
        public Font ContextMenu_Font {
            get {
                return ((Font)(this["ContextMenu_Font"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("120, 36")]
        public Size Button_Size {
            get {
                return ((Size)(this["Button_Size"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("ImageBeforeText")]
        public TextImageRelation Button_TextImageRelation {
            get {
                return ((TextImageRelation)(this["Button_TextImageRelation"]));
            }
        }

        [ApplicationScopedSettingAttribute()]
        [DefaultSettingValueAttribute("True")]
        public bool Button_UseVisualStyleBackColor {
            get {
                return ((bool)(this["Button_UseVisualStyleBackColor"]));
            }
        }
    }
}
