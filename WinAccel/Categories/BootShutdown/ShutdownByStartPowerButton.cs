namespace WinAccel.Categories.BootShutdown {
    using Microsoft.Win32;
    using WinAccel.Utilities;


	// Vista - 7, WS08 - WS08 R2
	// HKCU:SOFTWARE\Policies\Microsoft\Power\PowerSettings\A7066653-8D6C-40A8-910E-A1F54B84C7E5
	// ACSettingIndex  This policy setting specifies whether to hibernate, sleep, or shut down the computer when users press the power button plugged in to AC.
	// DCSettingIndex  This policy setting specifies whether to hibernate, sleep, or shut down the computer when users press the power button while running on batteries.
	// To effect, set them 2 (Shutdown) 
	// Sleep		S3
	// Shutdown	S5
	// Hibernate	S4

	// LM\SYSTEM\CurrentControlSet\Control\Power\User\PowerSchemes
	// To get: read values of ActivePowerScheme
	// To find: PowerSettings\4f971e89-eebd-4455-a8de-9e59040e7347\A7066653-8D6C-40A8-910E-A1F54B84C7E5
	// ACSettingIndex  This policy setting specifies whether to hibernate, sleep, or shut down the computer when users press the power button plugged in to AC.
	// DCSettingIndex  This policy setting specifies whether to hibernate, sleep, or shut down the computer when users press the power button while running on batteries.

	// Vista - 7, WS08 - WS08 R2
	// CU\Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced
	// Start_PowerButtonAction
	// Do nothing  0
	// Sleep          1
	// Shutdown    2
	// Hibernate    3

    internal class ShutdownByStartPowerButton : IOperation {
        /// <summary>
        /// 2 means shutdown both for Start_PowerButtonAction and for the AC/DC policy indexes, so
        /// one constant serves both checks.
        /// </summary>
        private const int EFFECT = 2;
        /// <summary>
        /// Written to the policy indexes on disable when the user had no policy values of their
        /// own.
        /// </summary>
        private const int SLEEP_SETTING = 0;
        private const int SHUTDOWN_SETTING = 2;
        /// <summary>
        /// Fallback passed to LoadValue for Windows 7 when the backup holds no
        /// Start_PowerButtonAction.
        /// </summary>
        private const int SLEEP_SETTING_7 = 16;

        private const RegistryHive HKCU = RegistryHive.CurrentUser;
        private const RegistryHive HKLM = RegistryHive.LocalMachine;
        private const string KEY_START_MENU_POWER_BUTTON
                = @"Software\Policies\Microsoft\Power\PowerSettings\A7066653-8D6C-40A8-910E-A1F54B84C7E5";
        private const string SUBKEY_START_MENU_POWER_BUTTON
                = @"4f971e89-eebd-4455-a8de-9e59040e7347\A7066653-8D6C-40A8-910E-A1F54B84C7E5";
        private const string AC_SETTING_INDEX = "ACSettingIndex";
        private const string DC_SETTING_INDEX = "DCSettingIndex";

        private const string KEY_ADVANCED
                = @"Software\Microsoft\Windows\CurrentVersion\Explorer\Advanced";
        private const string START_POWER_BUTTON_ACTION = "Start_PowerButtonAction";
        private const string KEY_POWER_SCHEMES
                = @"System\CurrentControlSet\Control\Power\User\PowerSchemes";
        private const string ACTIVE_POWER_SCHEME = "ActivePowerScheme";

        /// <summary>
        /// Static, so it is shared across instances and keeps whatever an earlier Effect read set;
        /// Effect sets it to true only and never clears it. Execute(false) relies on Effect having
        /// run first.
        /// </summary>
        private static bool currentUserEffect = false;

        public bool Enabled {
            get {
                return OSFlag.WinVista
                    || OSFlag.Win2008
                    || OSFlag.Win7
                    || OSFlag.Win2008R2;
            }
        }

        public bool Effect {
            get {
                // Windows 7
                if(OSFlag.Win7) {
                    int? apb =	// Start_PowerButtonAction setting
                            RegistryUtilities.GetValue(HKCU	// CU
                                    , KEY_ADVANCED
                                    , START_POWER_BUTTON_ACTION
                                    ) as int?;
                    // On Windows 7 an absent value is treated as shutdown, which is why Execute
                    // deletes the value instead of writing 2.
                    return null == apb	// setting not exists (as same as 2)
                                    || (int)apb == EFFECT;

                // Windows 2008 R2
                } else if(OSFlag.Win2008R2) {
                    return RegistryUtilities.EqualsValue(
                                HKCU	// CU
                                , KEY_ADVANCED
                                , START_POWER_BUTTON_ACTION
                                , EFFECT	// shutdown by X
                                );
                }
                int? acSettingIndex =
                        RegistryUtilities.GetValue(HKCU
                                                  , KEY_START_MENU_POWER_BUTTON
                                                  , AC_SETTING_INDEX
                                                  ) as int?;
                int? dcSettingIndex =
                        RegistryUtilities.GetValue(HKCU
                                                  , KEY_START_MENU_POWER_BUTTON
                                                  , DC_SETTING_INDEX
                                                  ) as int?;

                // If either per-user policy value exists, the user policy decides and the machine
                // policy and power scheme are not consulted. Both must equal 2 for true.
                if(null != acSettingIndex || null != dcSettingIndex) {
                    if(EFFECT == acSettingIndex && EFFECT == dcSettingIndex) {
                        currentUserEffect = true;
                        return true;
                    }
                    return false;
                } else {
                    // Only reached when neither user value exists; a machine policy with both
                    // indexes at 2 is enough.
                    if(RegistryUtilities.EqualsValue(HKLM
                                                    , KEY_START_MENU_POWER_BUTTON
                                                    , AC_SETTING_INDEX
                                                    , EFFECT
                                                    )
                        && RegistryUtilities.EqualsValue(HKLM
                                                        , KEY_START_MENU_POWER_BUTTON
                                                        , DC_SETTING_INDEX
                                                        , EFFECT
                                                        )) {
                        return true;
                    }
                }

                // 根据当前的电源计划来定，获取当前的电源计划，如果已失效，可以使用默认计划。
                // based on current power scheme
                string PSId =	// current power scheme
                        RegistryUtilities.GetValue(HKLM, KEY_POWER_SCHEMES, ACTIVE_POWER_SCHEME) as string;	// e.g. {381b4222-f694-41f0-9685-ff5bb260df2e}
                string schemeKey = CommonUtilities.JoinKey(
                                        KEY_POWER_SCHEMES
                                        , PSId
                                        , SUBKEY_START_MENU_POWER_BUTTON
                                        );
                // Final fallback: the setting stored in the active power scheme itself, again
                // requiring AC and DC both at 2.
                if(RegistryUtilities.EqualsValue(HKLM
                                                , schemeKey
                                                , AC_SETTING_INDEX
                                                , EFFECT	// shutdown
                                                )
                    && RegistryUtilities.EqualsValue(HKLM
                                                    , schemeKey
                                                    , DC_SETTING_INDEX
                                                    , EFFECT
                                                    )) {
                    return true;
                }
                return false;
            }
        }

        public bool Execute(bool effect) {
            // Windows 7
            if(OSFlag.Win7) {
                // press Start power button does [shutdown]
                if(effect) {
                    this.Save(Backup.DEFAULT);
                    // Deleting instead of writing 2 relies on Effect treating an absent value as
                    // shutdown on Windows 7.
                    RegistryUtilities.DeleteValue(HKCU	// CU
                                                 , KEY_ADVANCED
                                                 , START_POWER_BUTTON_ACTION
                                                 );

                // press Start power button does [sleep]
                } else {
                    // Load on Windows 7 writes the backup, or 16 when none is saved, so disable
                    // never leaves the value absent.
                    this.Load(Backup.DEFAULT);
                }

            // Windows 2008 R2
            } else if(OSFlag.Win2008R2) {
                // press Start power button does [shutdown]
                if(effect) {
                    this.Save(Backup.DEFAULT);
                    // Unlike Windows 7, 2008 R2 needs the explicit value, since its Effect treats
                    // absence as not in effect.
                    RegistryUtilities.SetValue(HKCU	// CU
                                              , KEY_ADVANCED
                                              , START_POWER_BUTTON_ACTION
                                              , EFFECT	// 关机
                                              );

                // press Start power button does [sleep]
                } else {
                    this.Load(Backup.DEFAULT);
                }

            } else {
                if(effect) {
                    this.Save(Backup.DEFAULT);
                    RegistryUtilities.SetValue(HKCU
                                              , KEY_START_MENU_POWER_BUTTON
                                              , AC_SETTING_INDEX
                                              , EFFECT
                                              );
                    RegistryUtilities.SetValue(HKCU
                                              , KEY_START_MENU_POWER_BUTTON
                                              , DC_SETTING_INDEX
                                              , EFFECT
                                              );
                } else {
                    // Reads through an overload without a Backup argument, unlike Load, which
                    // takes one.
                    int? data =	// original value
                            BackupUtilities.LoadValue(HKCU
                                                     , KEY_START_MENU_POWER_BUTTON
                                                     , AC_SETTING_INDEX
                                                     ) as int?;
                    // The saved value comes back only when the user policy was already in effect
                    // before; otherwise sleep (0) is written so the policy ends up different from
                    // shutdown.
                    RegistryUtilities.SetValue(HKCU
                                              , KEY_START_MENU_POWER_BUTTON
                                              , AC_SETTING_INDEX
                                              , currentUserEffect ? data : SLEEP_SETTING
                                              );
                    data = BackupUtilities.LoadValue(HKCU
                                                    , KEY_START_MENU_POWER_BUTTON
                                                    , DC_SETTING_INDEX
                                                    ) as int?;
                    RegistryUtilities.SetValue(HKCU
                                              , KEY_START_MENU_POWER_BUTTON
                                              , DC_SETTING_INDEX
                                              , currentUserEffect ? data : SLEEP_SETTING
                                              );
                }
            }
            return true;
        }

        public bool Save(Backup backup) {
            // The saved values must match the branch Load and Execute use for the same OS, or Load
            // restores from an empty backup.
            if(OSFlag.Win7 || OSFlag.Win2008R2) {
                BackupUtilities.SaveValue(backup
                                         , HKCU
                                         , KEY_ADVANCED
                                         , START_POWER_BUTTON_ACTION
                                         );
            } else {
                BackupUtilities.SaveValue(backup
                                         , HKCU
                                         , KEY_START_MENU_POWER_BUTTON
                                         , AC_SETTING_INDEX
                                         );
                BackupUtilities.SaveValue(backup
                                         , HKCU
                                         , KEY_START_MENU_POWER_BUTTON
                                         , DC_SETTING_INDEX
                                         );
            }
            return true;
        }

        public bool Load(Backup backup) {
            if(OSFlag.Win7) {
                // Only the Windows 7 path passes a default, so a missing backup restores 16
                // instead of deleting the value.
                int? data =	// original value
                        BackupUtilities.LoadValue(backup
                                                 , HKCU
                                                 , KEY_ADVANCED
                                                 , START_POWER_BUTTON_ACTION
                                                 , SLEEP_SETTING_7
                                                 ) as int?;
                RegistryUtilities.SetValue(HKCU
                                          , KEY_ADVANCED
                                          , START_POWER_BUTTON_ACTION
                                          , data
                                          );
            } else if(OSFlag.Win2008R2) {
                int? data =	// original value
                        BackupUtilities.LoadValue(backup
                                                 , HKCU
                                                 , KEY_ADVANCED
                                                 , START_POWER_BUTTON_ACTION
                                                 ) as int?;
                RegistryUtilities.SetValue(HKCU
                                          , KEY_ADVANCED
                                          , START_POWER_BUTTON_ACTION
                                          , data
                                          );
            } else {
                int? data =	// original value
                        BackupUtilities.LoadValue(backup
                                                 , HKCU
                                                 , KEY_START_MENU_POWER_BUTTON
                                                 , AC_SETTING_INDEX
                                                 ) as int?;
                RegistryUtilities.SetValue(HKCU, KEY_START_MENU_POWER_BUTTON
                                          , AC_SETTING_INDEX
                                          , data
                                          );
                // AC and DC are restored separately; a missing backup for either one passes null
                // for that value alone.
                data = BackupUtilities.LoadValue(backup	// original value
                                                , HKCU
                                                , KEY_START_MENU_POWER_BUTTON
                                                , DC_SETTING_INDEX
                                                ) as int?;
                RegistryUtilities.SetValue(HKCU, KEY_START_MENU_POWER_BUTTON
                                          , DC_SETTING_INDEX
                                          , data
                                          );
            }
            return true;
        }

    }
}
