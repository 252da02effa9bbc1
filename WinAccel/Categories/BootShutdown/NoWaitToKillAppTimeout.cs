using WinAccel.Utilities;
using Microsoft.Win32;
using WinAccel.Properties;

namespace WinAccel.Categories.BootShutdown
{
    /// <summary>
    /// Defined a No Wait to Kill App Timeout item.
    /// </summary>
    internal partial class NoWaitToKillAppTimeout : IOperation
    {
        /// <summary>
        /// Milliseconds, stored as a string to match the REG_SZ value Windows uses.
        /// </summary>
        private const string EFFECT_TIMEOUT = "5000";

        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_NAME = @"Control Panel\Desktop";
        private const string VALUE_NAME = @"WaitToKillAppTimeout";

        private static readonly string EFFECT;
        private static readonly string DEFAULT;

        static NoWaitToKillAppTimeout()
        {
            OSType os = OSVersionUtilities.CURRENT_OS;
            // 7, 2008 R2 and the 9x family are left out; there Enabled is false and EFFECT and
            // DEFAULT stay null.
            switch (os)
            {
                case OSType.WinVista:
                case OSType.Win2008:
                    {
                        //WinVista/Win2008 supports shutdown/hibernate only after 20 sec,so where is the point of using WaitToKillAppTimeout.
                        EFFECT = null;
                        // 10000 ms is the default used when restoring on Vista and 2008.
                        DEFAULT = "10000";
                        break;
                    }
                case OSType.Win2000:
                case OSType.WinXP:
                case OSType.Win2003:
                    {
                        EFFECT = EFFECT_TIMEOUT;
                        DEFAULT = "20000";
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
            get
            {
                switch (OSVersionUtilities.CURRENT_OS)
                {
                    case OSType.WinVista:
                    case OSType.Win2008:
                        {
                            // On Vista and 2008 the item is offered only when the machine policy
                            // lets blocking apps hold up shutdown.
                            return RegistryUtilities.EqualsValue(RegistryHive.LocalMachine,
                                @"SOFTWARE\Policies\Microsoft\Windows\System", "AllowBlockingAppsAtShutdown", 1);
                        }
                    case OSType.Win2000:
                    case OSType.WinXP:
                    case OSType.Win2003:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Effect
        {
            get
            {
                // Conditions:
                // 1. "WaitToKillAppTimeout" isn't in registry. Considered that there's no effect. Because on WinVista, if "WaitToKillAppTimeout" is null,
                //    the default value (10 sec) will be used.
                // 2. HKCU\Control Panel\Desktop\WaitToKillAppTimeout value is smaller than HKCU\Control Panel\Desktop\HungAppTimeout value,
                //    because HungAppTimeout works only when the app doesn't respond the messages from the system,but if it always does,
                //    HungAppTimeout is killless.
                // 3. WaitToKillAppTimeout value is not larger than 5000.
                string waitToKillAppTimeout = RegistryUtilities.GetValue(ROOT, KEY_NAME, VALUE_NAME) as string;
                if (OSFlag.WinVista || OSFlag.Win2008)
                {
                    // On Vista and 2008 a missing value means Windows uses its built-in 10 s,
                    // which counts as on.
                    if (string.IsNullOrEmpty(waitToKillAppTimeout))
                    {
                        return true;
                    }
                    else
                    {
                        string hungAppTimeout = RegistryUtilities.GetValue(ROOT, KEY_NAME, "HungAppTimeout") as string;
                        // A missing HungAppTimeout is treated as 5000, so e.g. "4000" is below it
                        // and counts as on.
                        if (string.IsNullOrEmpty(hungAppTimeout)) hungAppTimeout = EFFECT_TIMEOUT;
                        // int.Parse throws on a value that is not a number, so a malformed
                        // registry string makes Effect throw.
                        if (int.Parse(waitToKillAppTimeout) < int.Parse(hungAppTimeout)) return true;
                    }
                }
                else
                {
                    // On 2000, XP and 2003 a missing value means the built-in 20 s, which counts
                    // as off.
                    if (string.IsNullOrEmpty(waitToKillAppTimeout)) return false;
                }
                // Example: "5000" counts as on, "5001" as off.
                return int.Parse(waitToKillAppTimeout) <= int.Parse(EFFECT_TIMEOUT);
            }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Execute(bool effect)
        {
            if (effect)
            {
                Save(Backup.DEFAULT);
                // On Vista and 2008 EFFECT is null, so what this writes is left to
                // RegistryUtilities.SetValue.
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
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
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Load(Backup backup)
        {
            string value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as string; // Maybe null.
            // An empty or missing backup falls back to the OS default: 20000 or 10000.
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, string.IsNullOrEmpty(value) ? DEFAULT : value);
            return true;
        }

        #endregion
    }
}
