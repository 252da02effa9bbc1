using System;
using System.IO;
using System.Reflection;
using WinAccel.Categories;
using WinAccel.Utilities;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// WinAccel's code as the Windows XP stand-in starts it: XP reported to its OS detection and
    /// the stand-in's machine, in the temporary registry of test.runsettings, emptied first.
    /// </summary>
    static class WindowsXPHost
    {
        static WindowsXPHost()
        {
            string temporary = Path.GetDirectoryName(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH"));
            if (Directory.Exists(temporary))
            {
                Directory.Delete(temporary, true);
            }
            WindowsXP.Program.SetUp();
            WindowsXP.Program.ReportWindowsXP(typeof(Item).Assembly);

            // Application.StartupPath is the test host's folder here, so the categories and
            // libraries are taken from the test output, where the build put them.
            foreach (string folder in new[] { "Categories", "Libraries" })
            {
                typeof(Constants).GetField(folder.ToUpper() + "_PATH", BindingFlags.NonPublic | BindingFlags.Static)
                    .SetValue(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder));
            }
        }

        internal static void Start()
        {
        }
    }
}
