using Microsoft.Win32;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using WinAccel.Utilities;

namespace WinAccel.Categories.BootShutdown
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    class UseClassicLogon : IOperation
    {
        const int CLASSIC_LOGON = 0;
        const int WELCOME_SCREEN = 1;
        const RegistryHive ROOT = RegistryHive.LocalMachine;
        const string KEY_WIN_LOGON = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon";
        const string KEY_SYSTEM = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Policies\System";
        const string LOGON_TYPE = "LogonType";
        const int DONT_DISPLAY_NAME = 1;
        const int DISPLAY_NAME = 0;
        const string DONT_DISPLAY_LAST_USER_NAME = "DontDisplayLastUserName";

        static global::System.Resources.ResourceManager resourceMan;
        static CultureInfo resourceCulture;

        public bool Enabled { get { return OSFlag.WinXP || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2; } }

        public bool Effect
        {
            get
            {
                if (OSFlag.WinXP)
                {
                    if (RegistryUtilities.ExistsValue(ROOT, KEY_SYSTEM, LOGON_TYPE))
                    {
                        return RegistryUtilities.EqualsValue(ROOT, KEY_SYSTEM, LOGON_TYPE, CLASSIC_LOGON);
                    }
                    return RegistryUtilities.EqualsValue(ROOT, KEY_WIN_LOGON, LOGON_TYPE, CLASSIC_LOGON);
                }
                return RegistryUtilities.EqualsValue(ROOT, KEY_SYSTEM, DONT_DISPLAY_LAST_USER_NAME, DONT_DISPLAY_NAME);
            }
        }

        public bool Execute(bool effect)
        {
            if (OSFlag.WinXP)
            {
                if (RegistryUtilities.ExistsValue(ROOT, KEY_SYSTEM, LOGON_TYPE))
                {
                    RegistryUtilities.SetValue(ROOT, KEY_SYSTEM, LOGON_TYPE, effect ? CLASSIC_LOGON : WELCOME_SCREEN);
                }
                else
                {
                    RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, LOGON_TYPE, effect ? CLASSIC_LOGON : WELCOME_SCREEN);
                }
            }
            else
            {
                string message = string.Format(MESSAGE, Environment.UserName);
                if (effect && (DialogResult.Yes != MessageUtilities.ShowWarningConfirm(message)))
                {
                    return false;
                }
                RegistryUtilities.SetValue(ROOT, KEY_SYSTEM, DONT_DISPLAY_LAST_USER_NAME, effect ? DONT_DISPLAY_NAME : DISPLAY_NAME);
            }
            return true;
        }

        #region Save & Load

        public bool Save(Backup backup)
        {
            if (OSFlag.WinXP)
            {
                BackupUtilities.SaveValue(backup, ROOT, KEY_SYSTEM, LOGON_TYPE);
                BackupUtilities.SaveValue(backup, ROOT, KEY_WIN_LOGON, LOGON_TYPE);
            }
            else
            {
                BackupUtilities.SaveValue(backup, ROOT, KEY_SYSTEM, DONT_DISPLAY_LAST_USER_NAME);
            }
            return true;
        }

        public bool Load(Backup backup)
        {
            if (OSFlag.WinXP)
            {
                int? valueLogonTypeSystem = BackupUtilities.LoadValue(backup, ROOT, KEY_SYSTEM, LOGON_TYPE) as int?;
                RegistryUtilities.SetValue(ROOT, KEY_SYSTEM, LOGON_TYPE, valueLogonTypeSystem);

                int? valueLogonTypeWinLogon = BackupUtilities.LoadValue(backup, ROOT, KEY_WIN_LOGON, LOGON_TYPE) as int?;
                RegistryUtilities.SetValue(ROOT, KEY_WIN_LOGON, LOGON_TYPE, valueLogonTypeWinLogon);
            }
            else
            {
                int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_SYSTEM, DONT_DISPLAY_LAST_USER_NAME) as int?;
                RegistryUtilities.SetValue(ROOT, KEY_SYSTEM, DONT_DISPLAY_LAST_USER_NAME, value);
            }
            return true;
        }

        #endregion

        #region Resources

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("WinAccel.Categories.BootShutdown.UseClassicLogon", typeof(UseClassicLogon).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string MESSAGE
        {
            get { return ResourceManager.GetString("MESSAGE", resourceCulture); }
        }

        #endregion
    }
}
