namespace WinAccel.Categories.Explorer {
    using Microsoft.Win32;
    using WinAccel.Utilities;


    internal class NoThumbnailCache : IOperation {
        private const int EFFECT = 1;
        private const RegistryHive ROOT = RegistryHive.CurrentUser;
        private const string KEY_POLICIES =
                @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
        private const string KEY_ADVANCED =
                @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced";
        private const string NO_THUMBNAIL = "NoThumbnailCache";
        private const string DISABLE_THUMBNAIL = "DisableThumbnailCache";

		// supported system versions
        public bool Enabled {
            get {
                // Dispatch by exact OS type; any OS not listed returns false.
                switch(OSVersionUtilities.CURRENT_OS) {
                // not available when thumbnails are disabled or "显示图标，从不显示缩略图" is set
                case OSType.WinVista:
                case OSType.Win2008:
                case OSType.Win7:
                case OSType.Win2008R2:
					// prohibited key and values, or this feature name
                    if(RegistryUtilities.EqualsValue(ROOT, KEY_POLICIES, "DisableThumbnails", EFFECT)
                        || RegistryUtilities.EqualsValue(ROOT, KEY_ADVANCED, "IconsOnly", EFFECT)) {
                        return false;
                    }
                    return true;
                case OSType.WinXP:
                case OSType.Win2003:
                    return true;
                default:
                    return false;
                }
            }
        }

		// check whether the feature is enforced
        public bool Effect {
            get {
                // The policy value counts on every OS; DisableThumbnailCache is honoured only on
                // XP and 2003.
                if(RegistryUtilities.EqualsValue(ROOT, KEY_POLICIES, NO_THUMBNAIL, EFFECT)) {
                    return true;
                }
                return (OSFlag.WinXP || OSFlag.Win2003)
                        && RegistryUtilities.EqualsValue(ROOT, KEY_ADVANCED, DISABLE_THUMBNAIL, EFFECT);
            }
        }

        public bool Execute(bool effect) {
			// add the prohibited key and a value
            if(effect) {
                if(OSFlag.WinXP || OSFlag.Win2003) {
                    RegistryUtilities.SetValue(ROOT, KEY_ADVANCED, DISABLE_THUMBNAIL, EFFECT);
                } else {
                    RegistryUtilities.SetValue(ROOT, KEY_POLICIES, NO_THUMBNAIL, EFFECT);
                }
			// delete "NoThumbnailCache", reset "DisableThumbnailCache" (for XP & 2003)
            } else {
                RegistryUtilities.DeleteValue(ROOT, KEY_POLICIES, NO_THUMBNAIL);
                if(OSFlag.WinXP || OSFlag.Win2003) {
                    // XP and 2003 get an explicit 0 instead of a deletion, while the policy value
                    // is removed on every OS.
                    RegistryUtilities.SetValue(ROOT, KEY_ADVANCED, DISABLE_THUMBNAIL, 0);
                }
            }
            return true;
        }

		// save original values
        public bool Save(Backup backup) {
            BackupUtilities.SaveValue(backup
                                     , ROOT
                                     , KEY_POLICIES
                                     , NO_THUMBNAIL
                                     );
            // The Advanced value is saved only on XP and 2003, and Load reads it only there, so
            // the two conditions must match.
            if(OSFlag.WinXP || OSFlag.Win2003) {
                BackupUtilities.SaveValue(backup
                                         , ROOT
                                         , KEY_ADVANCED
                                         , DISABLE_THUMBNAIL
                                         );
            }
            return true;
        }

		// restore all original values
        public bool Load(Backup backup) {
            int? data	// original value
                    = BackupUtilities.LoadValue(backup
                                               , ROOT
                                               , KEY_POLICIES
                                               , NO_THUMBNAIL
                                               ) as int?;
			// set or delete the original value
            RegistryUtilities.SetValue(ROOT, KEY_POLICIES, NO_THUMBNAIL, data);
            if(OSFlag.WinXP || OSFlag.Win2003) {
                data = BackupUtilities.LoadValue(backup
                                                , ROOT
                                                , KEY_ADVANCED
                                                , DISABLE_THUMBNAIL
                                                ) as int?;
                RegistryUtilities.SetValue(ROOT, KEY_ADVANCED, DISABLE_THUMBNAIL, data);
            }
            return true;
        }

    }
}
