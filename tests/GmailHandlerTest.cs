using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tests
{
    public class GmailHandlerTest
    {
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// Runs GmailHandler.exe's own Main; gives its output and what the browser stand-in
        /// recorded.
        /// </summary>
        static string Run(out string browserLog, params string[] args)
        {
            return RunMono("\"" + Path.Combine(Dir, "Libraries", "GmailHandler.exe") + "\" " + string.Join(" ", args), out browserLog);
        }

        /// <summary>
        /// Runs mono with the command line, the browser stand-in recording into a file of its own.
        /// </summary>
        internal static string RunMono(string commandLine, out string browserLog)
        {
            string log = Path.GetTempFileName();
            var info = new ProcessStartInfo("mono", commandLine)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            };
            info.EnvironmentVariables["BROWSER_LOG"] = log;
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                browserLog = File.ReadAllText(log);
                File.Delete(log);
                return output;
            }
        }

        [Fact]
        public void OpensTheLinkAsGmailComposePageInTheBrowser()
        {
            string browserLog;
            Run(out browserLog, "-b", Path.Combine(Dir, "browser"), "\"mailto:a@example.com?subject=Hi&body=x&y\"");

            Assert.Equal("https://mail.google.com/mail/?extsrc=mailto&url=mailto%3aa%40example.com%3fsubject%3dHi%26body%3dx%2526y\n", browserLog);
        }

        [Theory]
        [InlineData("chrome", "-app=https://mail.google.com/")]
        [InlineData("firefox", "https://mail.google.com/")]
        public void AppModePrefixesChromeOnly(string browserName, string expectedStart)
        {
            string browser = Path.Combine(Path.GetTempPath(), browserName);
            File.Copy(Path.Combine(Dir, "browser"), browser, true);
            string browserLog;
            Run(out browserLog, "-app", "-b", browser, "mailto:a@example.com");

            Assert.StartsWith(expectedStart, browserLog);
        }

        [Theory]
        [InlineData("")]
        [InlineData("-?")]
        [InlineData("-b browser")]
        [InlineData("-b -app mailto:a@example.com")]
        public void PrintsUsageWithoutLinkOrForHelp(string args)
        {
            string browserLog;
            string output = Run(out browserLog, args);

            Assert.Contains("-app", output);
            Assert.Contains("mailto", output);
            Assert.Equal("", browserLog);
        }

        [Fact]
        public void ReportsBrowserThatCannotStart()
        {
            string browserLog;
            string output = Run(out browserLog, "-b", "/nonexistent/browser", "mailto:a@example.com");

            Assert.Contains("Gmail", output);
            Assert.DoesNotContain("mailto", output);
        }
    }
}
