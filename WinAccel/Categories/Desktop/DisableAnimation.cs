using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Desktop
{
    /// <summary>
    /// Defined a Disable Animation item.
    /// </summary>
    internal partial class DisableAnimation : IOperation
    {
        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_NAME = @"Control Panel\Desktop";
        private const string KEY_VISUAL_EFFECTS = @"Software\Microsoft\Windows\CurrentVersion\Explorer\VisualEffects";

        // "VisualFXSetting" value which is in registry user configuration key 'HKEY_CURRENT_USER' is 
        // a DWORD (REG_DWORD) with the following values: 
        // 0x00000000 The application determines how to adjust the visual effect. 
        // 0x00000001 Best appearance. 
        // 0x00000002 Best performance. 
        // 0x00000003 Custom. 
        private const string VISUAL_FX_SETTING = "VisualFXSetting";

        /// <summary>
        /// EFFECT and DEFAULT must have the length of this OS's UserPreferencesMask: 4 bytes before
        /// Vista, 8 from Vista on.
        /// </summary>
        private static readonly byte[] EFFECT;
        private static readonly byte[] DEFAULT;
        private static readonly string VALUE_NAME;
        private static readonly bool HAS_VISUAL_EFFECTS;

        static DisableAnimation()
        {
            OSType os = OSVersionUtilities.CURRENT_OS;
            // An unlisted OS leaves VALUE_NAME and both masks null.
            switch (os)
            {
                case OSType.Win98:
                case OSType.Win98SE:
                    {
                        // Win98 and Me spell the value "UserPreferencemask"; from 2000 on it is
                        // "UserPreferencesMask".
                        VALUE_NAME = "UserPreferencemask";
                        EFFECT = new byte[] { 0xA0, 0x00, 0x00, 0x00 };
                        DEFAULT = new byte[] { 0xAE, 0x00, 0x00, 0x00 };
                        HAS_VISUAL_EFFECTS = false;
                        break;
                    }
                case OSType.WinMe:
                    {
                        VALUE_NAME = "UserPreferencemask";
                        EFFECT = new byte[] { 0xB0, 0x00, 0x00, 0x00 };
                        DEFAULT = new byte[] { 0xBE, 0x00, 0x00, 0x00 };
                        HAS_VISUAL_EFFECTS = false;
                        break;
                    }
                case OSType.Win2000:
                    {
                        VALUE_NAME = "UserPreferencesMask";
                        EFFECT = new byte[] { 0xB0, 0x32, 0x00, 0x80 };
                        DEFAULT = new byte[] { 0xBE, 0x3E, 0x00, 0x80 };
                        HAS_VISUAL_EFFECTS = false;
                        break;
                    }
                case OSType.WinXP:
                case OSType.Win2003:
                    {
                        VALUE_NAME = "UserPreferencesMask";
                        EFFECT = new byte[] { 0xB0, 0x12, 0x03, 0x80 };
                        DEFAULT = new byte[] { 0xBE, 0x3E, 0x07, 0x80 };
                        HAS_VISUAL_EFFECTS = true;
                        break;
                    }
                case OSType.WinVista:
                case OSType.Win2008:
                case OSType.Win7:
                case OSType.Win2008R2:
                    {
                        VALUE_NAME = "UserPreferencesMask";
                        EFFECT = new byte[] { 0x90, 0x12, 0x03, 0x80, 0x10, 0x00, 0x00, 0x00 };
                        DEFAULT = new byte[] { 0x9E, 0x3E, 0x07, 0x80, 0x12, 0x00, 0x00, 0x00 };
                        HAS_VISUAL_EFFECTS = true;
                        break;
                    }
            }
        }

        #region IOperation Members

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Enabled
        {
            get { return OSFlag.Win; }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Effect
        {
            get
            {
                bool result = RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
                // When the visual-effects page has run it may have set the third byte to 0x01;
                // that mask still counts as on. Example on XP: B0 12 01 80.
                if (!result && HAS_VISUAL_EFFECTS)
                {
                    // Known issue:
                    // Why not set "VisualFXSetting=3" as an exception. The visual flags of user settings in Control Panel will be *custom*, not recommend!
                    // It works but with a by-product: In "System Properties" > "Visual Effects" tab,
                    // select settings again (including the default(optimal for display performance) one),
                    // and it can't be restored(since then 3 will be kept).
                    byte[] adjustedEffect = (byte[])EFFECT.Clone();
                    // The clone keeps the shared static EFFECT array unchanged.
                    adjustedEffect[2] = 0x01;
                    return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, adjustedEffect);
                }
                return result;
            }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Execute(bool effect)
        {
            if (effect)
            {
                // The current values are saved before the overwrite so turning the item off can
                // bring them back.
                Save(Backup.DEFAULT);
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
                if (HAS_VISUAL_EFFECTS)
                {
                    // 3 is "Custom", which keeps the page from overwriting the mask with a preset.
                    RegistryUtilities.SetValue(ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING, 3);
                }
            }
            else
            {
                Load(Backup.DEFAULT);
            }
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            if (HAS_VISUAL_EFFECTS)
            {
                BackupUtilities.SaveValue(backup, ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING);
            }
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Load(Backup backup)
        {
            byte[] value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as byte[]; // Maybe null.
            // With no backup the OS default mask is written rather than null.
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value == null ? DEFAULT : value);

            if (HAS_VISUAL_EFFECTS)
            {
                int? visualFxSetting = BackupUtilities.LoadValue(backup, ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING) as int?;
                // With no backup, 0 lets Windows choose the visual effects again.
                RegistryUtilities.SetValue(ROOT, KEY_VISUAL_EFFECTS, VISUAL_FX_SETTING, visualFxSetting == null ? 0 : visualFxSetting);
            }

            return true;
        }

        #endregion
    }
}
