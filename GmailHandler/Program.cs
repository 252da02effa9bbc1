/*
 * Converts a mailto URL from the command line into a Gmail compose address and opens it, either
 * through the shell's default handler or in a browser named with -b. LoadArguments fills the
 * static fields browserPath, appMode and mailtoUrl, so it must run before GenerateGmailUrl, which
 * reads them. When -app is given along with a browser path containing "chrome", the address is
 * prefixed with "-app=". If the process fails to start, an error message is printed instead of an
 * exception propagating.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Web;
using GmailHandler.Properties;

namespace GmailHandler
{
    internal class Program
    {
        private enum BrowserType { Unknown, InternetExplorer, GoogleChrome, MozillaFirefox, Opera, Safari };

        /// <summary>
        /// The mailto URL is URL-encoded and appended after "url=".
        /// </summary>
        const string GMAIL_URL = "https://mail.google.com/mail/?extsrc=mailto&url=";
        static bool appMode;
        static string browserPath;
        static string mailtoUrl;

        static void Main(string[] args)
        {
            // デバッグ用
            Debug.Listeners.Add(new TextWriterTraceListener(Console.Out));

            _Main(args);
        }

        static void _Main(string[] args)
        {
            // Missing or invalid arguments print usage and stop before any process is started.
            if (!LoadArguments(args))
            {
                Console.WriteLine(Resources.MSG_USAGE);
                return;
            }

            var url = GenerateGmailUrl();

            try
            {
                if (string.IsNullOrEmpty(browserPath))
                    Process.Start(url);
                else
                    Process.Start(browserPath, url);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                // 指定したブラウザが存在しない場合
                Console.WriteLine(Resources.MSG_OPEN_GMAIL_ERROR);
            }
            catch (FileNotFoundException)
            {
                // 指定したブラウザが存在しない場合
                Console.WriteLine(Resources.MSG_OPEN_GMAIL_ERROR);
            }
        }

        static bool LoadArguments(string[] args)
        {
            if (args.Length == 0)
                return false;

            // Position where the browser path is expected, set by -b; -1 means no path is pending.
            var browserPathIndex = -1;

            for (int i = 0; i < args.Length; i++)
            {
                // The argument after -b is taken as the path, and one starting with "-" fails
                // parsing, so "-b -app" shows usage.
                if (browserPathIndex == i)
                {
                    // ブラウザパスの読み込み
                    if (args[i].StartsWith("-"))
                        return false;
                    browserPath = args[i];
                    continue;
                }

                // 引数の保存
                switch (args[i])
                {
                    case "-app":
                        appMode = true;
                        break;
                    case "-b":
                        browserPathIndex = i + 1;
                        break;
                    case "-?":
                        return false;
                    default:
                        // Any argument not starting with "-" or "/" becomes the mailto URL, and
                        // the last one wins; unknown switches are ignored.
                        if (!args[i].StartsWith("-") && !args[i].StartsWith("/"))
                            mailtoUrl = args[i];
                        break;
                }
            }

            if (string.IsNullOrEmpty(mailtoUrl))
                return false;

            return true;
        }

        static string GenerateGmailUrl()
        {
            // Ampersands after body= are escaped before encoding, so "mailto:a@b?body=x&y" becomes
            // "mailto:a@b?body=x%26y", keeping "&y" inside the body text.
            var url = GMAIL_URL + HttpUtility.UrlEncode(EscapeBodyAmpersand(mailtoUrl));

            if (!string.IsNullOrEmpty(browserPath) && appMode)
            {
                switch (GetBrowserType(browserPath))
                {
                    case BrowserType.GoogleChrome:
                        url = "-app=" + url;
                        break;
                }
            }

            return url;
        }

        // body= 以降の & を %26 にエスケープする。
        static string EscapeBodyAmpersand(string url)
        {
            // "?body=" is preferred; "&body=" is searched only when it is absent.
            var bodyIndex = url.IndexOf("?body=");
            if (bodyIndex == -1)
                bodyIndex = url.IndexOf("&body=");

            if (bodyIndex > 0)
            {
                var beforeBody = url.Substring(0, bodyIndex);
                var bodySeparator = url[bodyIndex];
                // The separator is kept as is, and everything after it, including later
                // parameters, is treated as body text.
                var fromBody = url.Substring(bodyIndex + 1);

                url = beforeBody + bodySeparator + fromBody.Replace("&", "%26");
            }

            return url;
        }

        static BrowserType GetBrowserType(string filepath)
        {
            // Lowercasing makes the match case-insensitive, and the checks run in order, so the
            // first matching name wins.
            filepath = filepath.ToLower();

            if (filepath.Contains("iexplore"))
                return BrowserType.InternetExplorer;

            if (filepath.Contains("chrome"))
                return BrowserType.GoogleChrome;

            if (filepath.Contains("firefox"))
                return BrowserType.MozillaFirefox;

            if (filepath.Contains("opera"))
                return BrowserType.Opera;

            if (filepath.Contains("safari"))
                return BrowserType.Safari;

            return BrowserType.Unknown;
        }
    }
}
