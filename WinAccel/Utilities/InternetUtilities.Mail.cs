/*
 * Holds the registry roots, key paths and values shared by the InternetUtilities parts. The static
 * constructor picks the mailer names for the running OS.
 */
using System;
using System.Windows.Forms;

using Microsoft.Win32;


namespace WinAccel.Utilities
{
    internal static partial class InternetUtilities
    {
        private const RegistryHive HKCR = RegistryHive.ClassesRoot, HKCU = RegistryHive.CurrentUser, HKLM = RegistryHive.LocalMachine;
        private const string KEY_BROWSER = @"SOFTWARE\Clients\StartMenuInternet";
        private const string KEY_USER_CHOICE = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\{0}\UserChoice";
        private const string SHELL_OPEN_COMMAND = @"shell\open\command";

        /// <summary>
        /// iexplore.exe under the Program Files folder, the last fallback in
        /// __GetDefaultBrowserCommand.
        /// </summary>
        private static readonly string INTERNET_EXPLORER_PATH = CommonUtilities.JoinPath(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles), "Internet Explorer", "iexplore.exe");

        /// <summary>
        /// Read once from the Version value under the HKLM Internet Explorer key when the class is
        /// first used.
        /// </summary>
        internal static readonly Version IE_VERSION = new Version(RegistryUtilities.GetValue(HKLM, @"SOFTWARE\Microsoft\Internet Explorer", "Version") as string);
        /// <summary>
        /// Both mailer fields stay null on any OS that the static constructor does not list.
        /// </summary>
        internal static readonly string INITIAL_DEFAULT_MAILER;
        internal static readonly string AVAILABLE_DEFAULT_MAILER;

        static InternetUtilities()
        {
            switch (OSVersionUtilities.CURRENT_OS)
            {
                case OSType.Win98:
                case OSType.Win98SE:
                case OSType.WinMe:
                case OSType.Win2000:
                case OSType.WinXP:
                case OSType.Win2003:
                    // On the listed older systems the initial and available mailer are the same
                    // name.
                    INITIAL_DEFAULT_MAILER = AVAILABLE_DEFAULT_MAILER = "Outlook Express";
                    break;
                case OSType.WinVista:
                    INITIAL_DEFAULT_MAILER = AVAILABLE_DEFAULT_MAILER = "Windows Mail";
                    break;
                case OSType.Win2008:
                case OSType.Win7:
                case OSType.Win2008R2:
                    // On 2008, 7 and 2008R2 there is no initial mailer, but Hotmail is still
                    // offered as available.
                    INITIAL_DEFAULT_MAILER = null;
                    AVAILABLE_DEFAULT_MAILER = "Hotmail";
                    break;
            }
        }
    }
}
