/*
 * Registers Gmail as a mail client and removes it again. RegisterGmailClient writes a client entry
 * under Clients\Mail, a mailto protocol subkey, and a Capabilities key referenced from
 * RegisteredApplications. It then copies the mailto subkey into ClassesRoot under the prog id that
 * the capabilities name. IsGmailOnStartMenuImplicity reports whether Gmail is the machine-wide
 * default with no per-user choice.
 */
using System.IO;

using Microsoft.Win32;

using WinAccel.Properties;

namespace WinAccel.Utilities
{
    internal static class GmailUtilities
    {
        #region fields
        
        private const string GMAIL = "Gmail";
        private const string GMAIL_LABEL = "Gmail (Google Mail)";
        private static readonly string GMAIL_ICON = Path.Combine(Constants.LIBRARIES_PATH, "Gmail.ico");
        private const string GMAIL_URL = "https://mail.google.com/";
        internal const string GMAIL_HANDLER_EXE = "GmailHandler.exe";
        /// <summary>
        /// Example: with app mode on, handler C:\Lib\GmailHandler.exe and browser C:\b.exe, this
        /// gives "C:\Lib\GmailHandler.exe" -app -b C:\b.exe "%1". The shell replaces %1 with the
        /// mailto URL. With app mode off, two spaces precede -b.
        /// </summary>
        private const string GMAIL_COMMAND_FORMAT = "{0} {1} -b {2} \"%1\"";
        
        private const RegistryHive HKCU = RegistryHive.CurrentUser;
        private const RegistryHive HKLM = RegistryHive.LocalMachine;
        private const string KEY_MAIL = @"SOFTWARE\Clients\Mail";
        private static readonly string KEY_GMAIL = CommonUtilities.JoinKey(new string[]{KEY_MAIL, GMAIL});
        private static readonly string KEY_GMAIL_MAILTO = KEY_GMAIL + @"\Protocols\mailto";
        private static readonly string KEY_GMAIL_CAPABILITY = KEY_GMAIL + @"\Capabilities";
        private const string KEY_GMAIL_PROG_ID = "Gmail.Url.mailto";
        private const string KEY_REGISTERED_APP = @"SOFTWARE\RegisteredApplications";
        
        #endregion

        #region methods

        internal static void RegisterGmailClient()
        {
            RegistryUtilities.SetDefaultValue(HKLM, KEY_GMAIL, GMAIL_LABEL);
            RegistryUtilities.SetDefaultValue(HKLM, KEY_GMAIL + @"\DefaultIcon", GMAIL_ICON);
            // The client's open command is the default browser command for the Gmail URL, whereas
            // the mailto command below goes through the handler exe.
            RegistryUtilities.SetDefaultValue(HKLM, KEY_GMAIL + @"\shell\open\command", InternetUtilities.GetDefaultBrowserCommand(GMAIL_URL));
            
            RegistryUtilities.SetDefaultValue(HKLM, KEY_GMAIL_MAILTO, "URL:MailTo Protocol");
            byte[] editFlags = new byte[]{0x02, 0x00, 0x00, 0x00};
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_MAILTO, "EditFlags", editFlags);
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_MAILTO, "URL Protocol", string.Empty);
            RegistryUtilities.SetDefaultValue(HKLM, KEY_GMAIL_MAILTO + @"\DefaultIcon", GMAIL_ICON);
            RegistryUtilities.SetDefaultValue(HKLM, KEY_GMAIL_MAILTO + @"\shell\open\command", GetGmailCommand());
            
            // The value holds the Capabilities key path; this is how the RegisteredApplications
            // entry points at the data written next.
            RegistryUtilities.SetValue(HKLM, KEY_REGISTERED_APP, GMAIL, KEY_GMAIL_CAPABILITY);
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_CAPABILITY, "ApplicationDescription", Resources.TXT_GMAIL_DESCRIPTION);
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_CAPABILITY, "ApplicationIcon", GMAIL_ICON);
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_CAPABILITY, "ApplicationName", GMAIL_LABEL);
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_CAPABILITY + @"\URLAssociations", "mailto", KEY_GMAIL_PROG_ID);
            RegistryUtilities.SetValue(HKLM, KEY_GMAIL_CAPABILITY + @"\StartMenu", "Mail", GMAIL);
            
            // This copy must come last, once the mailto subkey is complete, because the
            // ClassesRoot prog id named in URLAssociations gets only what the subkey holds at this
            // point.
            RegistryUtilities.CopyKeyTo(HKLM, KEY_GMAIL_MAILTO, RegistryHive.ClassesRoot, KEY_GMAIL_PROG_ID);
        }
        
        private static string GetGmailCommand()
        {
            string handlerPath = Path.Combine(Constants.LIBRARIES_PATH, GMAIL_HANDLER_EXE);
            string appArg = InternetUtilities.UseAppMode ? "-app" : string.Empty;
            // Only the first token of the browser command, its executable, is kept, and the
            // browser's own arguments are dropped.
            string browserPath = CommonUtilities.SplitArguments(InternetUtilities.GetDefaultBrowserCommand())[0];
            return string.Format(GMAIL_COMMAND_FORMAT, CommonUtilities.DoubleQuote(handlerPath), appArg, browserPath);
        }
        
        internal static void UnregisterGmailClient()
        {
            bool registeredMail = RegistryUtilities.EqualsDefaultValue(HKCU, KEY_MAIL, GMAIL)
                                  || RegistryUtilities.EqualsDefaultValue(HKLM, KEY_MAIL, GMAIL);
            // The client key is kept while either hive still names Gmail as the default, but the
            // RegisteredApplications value and the ClassesRoot prog id are always removed.
            if (!registeredMail)
            {
                RegistryUtilities.DeleteKey(HKLM, KEY_GMAIL);
            }
            
            RegistryUtilities.DeleteValue(HKLM, KEY_REGISTERED_APP, GMAIL);
            RegistryUtilities.DeleteKey(RegistryHive.ClassesRoot, KEY_GMAIL_PROG_ID);
        }
        
        internal static bool IsGmailOnStartMenuImplicity()
        {
            string prefGmailKey = RegistryUtilities.GetDefaultValue(HKCU, KEY_MAIL) as string;
            
            // Any nonempty per-user default, even Gmail itself, gives false. True needs an empty
            // or missing HKCU default together with an HKLM default of Gmail.
            bool prefGmail = !string.IsNullOrEmpty(prefGmailKey);
            bool defaultGmail = !prefGmail && RegistryUtilities.EqualsDefaultValue(HKLM, KEY_MAIL, GMAIL);
            return defaultGmail;
        }
        
        #endregion
    }
}
