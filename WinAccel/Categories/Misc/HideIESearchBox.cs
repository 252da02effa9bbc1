namespace WinAccel.Categories.Misc {
    using Microsoft.Win32;
    using WinAccel.Utilities;


	//--> 隐藏IE搜索框
	// Hide the search box in IE 
	// [HKEY_CURRENT_USER\Software\Policies\Microsoft\Internet Explorer\Infodelivery\Restrictions]
	// NoSearchBox=DWORD:1
    internal class HideIESearchBox : IOperation {
        /// <summary>
        /// NoSearchBox holds 1 while the tweak is on; Effect compares against this same constant,
        /// so the two must stay in step.
        /// </summary>
        private const int EFFECT = 1;
        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_NAME = @"Software\Policies\Microsoft\Internet Explorer\Infodelivery\Restrictions";
        private const string VALUE_NAME = "NoSearchBox";

		// supported system versions and ie versions
        public bool Enabled {
            get {
                // Both conditions must hold: a listed OS and IE 7 or later. XP with IE 6 reports
                // false.
                return (OSFlag.WinXP
                     || OSFlag.Win2003
                     || OSFlag.WinVista
                     || OSFlag.Win2008
                     || OSFlag.Win7
                     || OSFlag.Win2008R2
                     )
                            && InternetUtilities.IE_VERSION.Major >= 7;
            }
        }

		// check whether the effect is enforced
        public bool Effect {
            get {
                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
        }

        public bool Execute(bool effect) {
			// add the prohibited key and a value
            if(effect) {
                // The policy key may not exist yet; SetValue is relied on to create the path as
                // well as the value.
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
			// delete the specified value
            } else {
                // Only the value is removed and the Restrictions key is left in place, so other
                // restrictions stored there survive.
                RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
            }
            return true;
        }

		// save the original value
        public bool Save(Backup backup) {
            BackupUtilities.SaveValue(backup
                                     , ROOT
                                     , KEY_NAME
                                     , VALUE_NAME
                                     );
            return true;
        }

		// restore the saved value
        public bool Load(Backup backup) {
            // The as-cast turns a missing backup or a non-integer value into null, and null then
            // removes the value.
            int? data	// original value
                    = BackupUtilities.LoadValue(backup
                                               , ROOT
                                               , KEY_NAME
                                               , VALUE_NAME
                                               ) as int?;
			// set or delete the saved value
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, data);
            return true;
        }

    }
}
