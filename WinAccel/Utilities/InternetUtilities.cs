/*
 * Decides once whether browser links should open as Chrome web apps, and keeps the answer in
 * Settings.Default.
 */
using Microsoft.Win32;

using WinAccel.Properties;

namespace WinAccel.Utilities
{
    internal static partial class InternetUtilities
    {
        internal static bool UseAppMode
        {
            get
            {
                // After the first decision SetUseWebApps is true, so the stored answer is returned
                // without asking again.
                if (Settings.Default.SetUseWebApps)
                {
                    return Settings.Default.UseWebApps;
                }

                switch (GetDefaultBrowserType())
                {
                    case BrowserType.GoogleChrome:
                        // Only a Chrome default browser leads to a confirmation prompt; every
                        // other browser gets false.
                        Settings.Default.UseWebApps = System.Windows.Forms.DialogResult.Yes == MessageUtilities.ShowConfirm(Resources.MSG_UseChromeApplication);
                        break;
                    case BrowserType.MozillaFirefox:
                        Settings.Default.UseWebApps = false;
                        break;
                    default:
                        Settings.Default.UseWebApps = false;
                        break;
                }

                Settings.Default.SetUseWebApps = true;
                return Settings.Default.UseWebApps;
            }
        }
    }
}
