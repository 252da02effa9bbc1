// Stand-in for the host of WinAccel, Windows XP (Win32NT 5.1.2600) with Internet Explorer 7.
// It runs WinAccel.exe's own Main in a new application domain, where WinAccel's OS detection
// reads Windows XP, after giving the machine what such a machine has and WinAccel reads: in the
// registry Internet Explorer's version, a default browser (the browser stand-in beside it) and
// Disk Cleanup's "Compress old files" handler, and the user's desktop folder.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace WindowsXP
{
    public static class Program
    {
        static readonly string WinAccelPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WinAccel.exe");

        static int Main(string[] args)
        {
            SetUp();

            AppDomainSetup setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ConfigurationFile = WinAccelPath + ".config";
            AppDomain domain = AppDomain.CreateDomain("WinAccel", null, setup);
            domain.DoCallBack(ReportWindowsXP);
            return domain.ExecuteAssembly(WinAccelPath, args);
        }

        static void ReportWindowsXP()
        {
            ReportWindowsXP(Assembly.LoadFrom(WinAccelPath));
        }

        /// <summary>
        /// Environment.OSVersion reads Windows XP while WinAccel's OSVersionUtilities is
        /// initialized; then the runtime's own value is put back, so that Mono's Windows Forms
        /// keeps its X11 driver.
        /// </summary>
        public static void ReportWindowsXP(Assembly winAccel)
        {
            FieldInfo os = typeof(Environment).GetField("os", BindingFlags.NonPublic | BindingFlags.Static);
            OperatingSystem runtime = Environment.OSVersion;

            os.SetValue(null, new OperatingSystem(PlatformID.Win32NT, new Version(5, 1, 2600)));
            try
            {
                RuntimeHelpers.RunClassConstructor(winAccel.GetType("WinAccel.Utilities.OSVersionUtilities").TypeHandle);
            }
            finally
            {
                os.SetValue(null, runtime);
            }
        }

        /// <summary>
        /// Writes each registry value only where it is absent.
        /// </summary>
        public static void SetUp()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            string browser = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "browser");

            SetIfAbsent(Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer", "Version", "7.0.5730.13");
            SetIfAbsent(Registry.ClassesRoot, @"http\shell\open\command", "", "\"" + browser + "\" \"%1\"");
            SetIfAbsent(Registry.LocalMachine, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\VolumeCaches\Compress old files", "", "{B50F5260-0C21-11D2-AB56-00A0C9082678}");
        }

        static void SetIfAbsent(RegistryKey root, string keyName, string valueName, string value)
        {
            using (RegistryKey key = root.CreateSubKey(keyName))
            {
                if (key.GetValue(valueName) == null)
                {
                    key.SetValue(valueName, value);
                }
            }
        }
    }
}
