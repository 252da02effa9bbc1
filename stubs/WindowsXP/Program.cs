// Stand-in for the host of WinAccel, Windows XP (Win32NT 5.1.2600) with Internet Explorer 7.
// It runs WinAccel.exe's own Main in a new application domain, where WinAccel's OS detection
// reads Windows XP, after giving the machine what such a machine has and WinAccel reads: an
// HKEY_CLASSES_ROOT that shows the user's classes (Software\Classes), in the registry Internet
// Explorer's version, a default browser for http and https (the browser stand-in beside it), the
// Send To menu handler and Disk Cleanup's "Compress old files" handler, and the user's desktop
// folder.
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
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

        [DllImport("libc", SetLastError = true)]
        static extern int symlink(string target, string linkPath);

        /// <summary>
        /// Writes each registry value only where it is absent. Where Mono's HKCR store does not
        /// exist yet, it becomes a symbolic link to the user's classes, which Mono otherwise
        /// keeps apart from HKCR.
        /// </summary>
        public static void SetUp()
        {
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

            string classesRoot = Path.Combine(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") ?? "/etc/mono/registry", "ClassesRoot");
            if (!Directory.Exists(classesRoot))
            {
                string userClasses = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono/registry/CurrentUser/software/classes");
                Directory.CreateDirectory(userClasses);
                Directory.CreateDirectory(Path.GetDirectoryName(classesRoot));
                symlink(userClasses, classesRoot);
            }

            string browser = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "browser");

            SetIfAbsent(Registry.LocalMachine, @"SOFTWARE\Microsoft\Internet Explorer", "Version", "7.0.5730.13");
            foreach (string protocol in new[] { "http", "https" })
            {
                SetIfAbsent(Registry.ClassesRoot, protocol + @"\shell\open\command", "", "\"" + browser + "\" \"%1\"");
            }
            SetIfAbsent(Registry.ClassesRoot, @"AllFilesystemObjects\shellex\ContextMenuHandlers\Send To", "", "{7BA4C740-9E81-11CF-99D3-00AA004AE837}");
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
