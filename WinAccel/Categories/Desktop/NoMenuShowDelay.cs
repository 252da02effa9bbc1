namespace WinAccel.Categories.Desktop {
    using Microsoft.Win32;
    using global::System;
    using WinAccel.Utilities;


	//--> 如果菜单延时在50ms以下则为有效
	// If the menu delay time is below 50ms, then set it to the effect state. 
    internal class NoMenuShowDelay : IOperation {
        /// <summary>
        /// Stored as text because MenuShowDelay is a string value; Effect parses both sides before
        /// comparing.
        /// </summary>
        private const string EFFECT = "50";
        /// <summary>
        /// Fallback for Load when no backup exists, so turning the tweak off always writes a
        /// number.
        /// </summary>
        private const string DEFAULT = "400";
        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_NAME = @"Control Panel\Desktop";
        private const string VALUE_NAME = "MenuShowDelay";

        public bool Enabled {
            get {
                return OSFlag.Win;
            }
        }

        public bool Effect {
            get {
                string sData =
                        RegistryUtilities.GetValue(ROOT, KEY_NAME, VALUE_NAME) as string;
                // A missing or empty value counts as not in effect. Non-numeric text would make
                // int.Parse throw.
                if(String.IsNullOrEmpty(sData)) {
                    return false;
                }
                // Any delay at or below 50 counts as in effect, so "0" and "20" report true even
                // though Execute only writes "50".
                return int.Parse(sData) <= int.Parse(EFFECT);
            }
        }

        public bool Execute(bool effect) {
            if(effect) {
				// save the original value
                this.Save(Backup.DEFAULT);
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            } else {
				// restore the original value
                this.Load(Backup.DEFAULT);
            }
            return true;
        }

        public bool Save(Backup backup) {
            BackupUtilities.SaveValue(backup
                                     , ROOT
                                     , KEY_NAME
                                     , VALUE_NAME
                                     );
            return true;
        }

        public bool Load(Backup backup) {
            string data =	// original value
                        BackupUtilities.LoadValue(backup
                                                 , ROOT
                                                 , KEY_NAME
                                                 , VALUE_NAME
                                                 ) as string;
			// set or restore the default value if no original value
            RegistryUtilities.SetValue(ROOT
                                      , KEY_NAME
                                      , VALUE_NAME
                                      , String.IsNullOrEmpty(data) ? DEFAULT : data
                                      );
            return true;
        }

    }
}
