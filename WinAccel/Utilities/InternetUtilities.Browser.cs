/*
 * Works out the shell command that opens a URL in the user's default browser by reading registry
 * associations. The public overloads call _GetDefaultBrowserCommand. It wraps the registry
 * fallback chain in __GetDefaultBrowserCommand and quotes an unquoted executable path. The URL
 * overload then puts the escaped, quoted URL into the command. GetBrowserType classifies a command
 * by executable name, for the Chrome app-mode rewrite and for the first-time decision in
 * UseAppMode.
 */
using System;
using System.IO;

using Microsoft.Win32;


namespace WinAccel.Utilities
{
    internal static partial class InternetUtilities
    {
        enum BrowserType { Unknown, InternetExplorer, GoogleChrome, MozillaFirefox, Opera, Safari }

        internal static string GetDefaultBrowserCommand(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                // Without a URL, the bare browser command for http is returned.
                return GetDefaultBrowserCommand();
            }

            // The association is looked up by the URL's scheme, so url must be an absolute URI.
            string cmd = _GetDefaultBrowserCommand(new Uri(url).Scheme);
            string uri = Uri.EscapeUriString(url);
            if (string.IsNullOrEmpty(cmd))
            {
                // If no command is registered, the URL is handed to the command prompt's start
                // command instead.
                return OSUtilities.GetPromptCommand("/c", "start", uri);
            }

            uri = CommonUtilities.DoubleQuote(uri);

            // UseAppMode may ask the user once, on its first read.
            if (UseAppMode)
            {
                switch (GetBrowserType(cmd))
                {
                    case BrowserType.GoogleChrome:
                        cmd = cmd.Replace("-- ", null);
                        uri = "-app=" + uri;
                        break;
                    case BrowserType.MozillaFirefox:
                        break;
                }
            }

            // The quoted placeholder is replaced whole, because uri already carries its own
            // quotes. A bare %1 is tried next, and if there is no placeholder the URL is appended
            // after a space.
            if (cmd.Contains("\"%1\""))
            {
                return cmd.Replace("\"%1\"", uri);
            }
            else if (cmd.Contains("%1"))
            {
                return cmd.Replace("%1", uri);
            }
            else
            {
                return CommonUtilities.Join(" ", cmd, uri);
            }
        }

        internal static string GetDefaultBrowserCommand()
        {
            return _GetDefaultBrowserCommand("http");
        }

        #region 独自メソッド

        private static string _GetDefaultBrowserCommand(string protocol)
        {
            string cmd = __GetDefaultBrowserCommand(protocol);
            if (string.IsNullOrEmpty(cmd))
            {
                return null;
            }

            // A command that is exactly the path of an existing file containing spaces is quoted
            // so it stays one token.
            if (cmd.Contains(" ") && File.Exists(cmd))
            {
                return CommonUtilities.DoubleQuote(cmd);
            }

            return cmd;
        }

        private static string __GetDefaultBrowserCommand(string protocol)
        {
            // On Vista, 2008, 7 and 2008R2, the per-user UserChoice ProgId for the protocol is
            // tried first.
            if (OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2)
            {
                string id = RegistryUtilities.GetValue(HKCU, string.Format(KEY_USER_CHOICE, protocol), "Progid") as string;
                string cmd = GetShellOpenCommand(id);
                if (!string.IsNullOrEmpty(cmd))
                {
                    return cmd;
                }
            }

            {
                // Next comes the protocol's own shell\open\command under HKCR.
                string cmd = GetShellOpenCommand(protocol);
                if (!string.IsNullOrEmpty(cmd))
                {
                    return cmd;
                }
            }

            {
                // Then comes the Start menu Internet client named by the HKLM StartMenuInternet
                // default value, or IEXPLORE.EXE when that is unset.
                string value = RegistryUtilities.GetDefaultValue(HKLM, KEY_BROWSER) as string;
                if (string.IsNullOrEmpty(value))
                {
                    value = "IEXPLORE.EXE";
                }

                string cmd = RegistryUtilities.GetDefaultValue(HKLM, CommonUtilities.JoinKey(KEY_BROWSER, value, SHELL_OPEN_COMMAND)) as string;
                if (!string.IsNullOrEmpty(cmd))
                {
                    return cmd;
                }
            }

            // As a last resort, iexplore.exe under Program Files is used if it exists; otherwise
            // the result is null.
            return File.Exists(INTERNET_EXPLORER_PATH) ? INTERNET_EXPLORER_PATH : null;
        }

        internal static string GetShellOpenCommand(string childKey)
        {
            return RegistryUtilities.GetDefaultValue(HKCR, CommonUtilities.JoinKey(childKey, SHELL_OPEN_COMMAND)) as string;
        }

        private static BrowserType GetDefaultBrowserType()
        {
            return GetBrowserType(GetDefaultBrowserCommand());
        }

        private static BrowserType GetBrowserType(string filepath)
        {
            // Matches substrings of the executable name, ignoring case; the first match in this
            // order wins.
            filepath = filepath.ToLower();

                 if (filepath.Contains("iexplore.exe")) return BrowserType.InternetExplorer;
            else if (filepath.Contains( "chrome.exe" )) return BrowserType.GoogleChrome;
            else if (filepath.Contains("firefox.exe")) return BrowserType.MozillaFirefox;
            else if (filepath.Contains(   "opera.exe")) return BrowserType.Opera;
            else if (filepath.Contains(  "safari.exe")) return BrowserType.Safari;
            else return BrowserType.Unknown;
        }

        #endregion
    }
}
