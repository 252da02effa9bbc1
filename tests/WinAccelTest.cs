using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using WinAccel;
using WinAccel.Categories;
using WinAccel.Categories.BootShutdown;
using WinAccel.Utilities;
using Xunit;

namespace Tests
{
    public class WinAccelTest
    {
        public WinAccelTest()
        {
            WindowsXPHost.Start();
        }

        static IOperation OperationOf(Item item)
        {
            return (IOperation)typeof(Item).GetField("operation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(item);
        }

        [Fact]
        public void AppliesAnOSDependentTweakUnderWindowsXP()
        {
            Assert.Equal(OSType.WinXP, OSVersionUtilities.CURRENT_OS);
            var item = new Item(null, "", null, new UseClassicLogon());

            item.Checked = true;

            Assert.True(item.Configure());
            Assert.True(item.Effect);
            Assert.Equal(0, Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon").GetValue("LogonType"));
        }

        [Fact]
        public void LoadsTheShippedCategoriesWithAllOperations()
        {
            IList<Category> categories = ItemUtilities.Load();

            Assert.Equal(new[] { "起動・終了", "デスクトップ", "エクスプローラ", "システム", "その他" }, categories.Select(c => c.Label));
            Assert.Equal(46, categories.SelectMany(c => c.Items).Select(i => OperationOf(i).GetType()).Distinct().Count());
        }

        /// <summary>
        /// Key map tweaks that back up nothing.
        /// </summary>
        static readonly string[] NotRestoredToEffect = { "CapsLockToCtrl", "SwapEscForHankakuZenkaku" };

        [Fact]
        public void EachTweakAppliesAndIsRestoredFromItsBackup()
        {
            string file = Path.Combine(Path.GetTempPath(), "backup_test.xml");
            var failures = new List<string>();

            // Caps Lock to Ctrl through Accelerate and Restore: the Misc items backed up and
            // configured one by one in the order of Misc.xml, as ConfigureSettings takes them.
            Item[] misc = ItemUtilities.Load().Single(c => c.Label == "その他").Items.Where(i => i.Enabled).ToArray();
            Item capsLock = misc.Single(i => OperationOf(i) is WinAccel.Categories.Misc.CapsLockToCtrl);
            File.Delete(file);
            var accelerated = new Backup(file);
            capsLock.Checked = true;
            foreach (Item item in misc)
            {
                item.Backup(accelerated);
                if (item.CheckStatusChanged)
                {
                    item.Configure();
                }
            }
            accelerated.Save();
            var restored = new Backup(file, true);
            foreach (Item item in misc)
            {
                item.Restore(restored);
            }
            Assert.Null(Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Keyboard Layout").GetValue("Scancode Map"));
            Assert.False(capsLock.Checked);

            foreach (Item item in ItemUtilities.Load().SelectMany(c => c.Items).Where(i => i.Enabled))
            {
                string name = OperationOf(item).GetType().Name;
                if (name == "TurnOnAutoLogon")
                {
                    continue;  // TurnOnAutoLogon asks for the account in a dialog.
                }

                File.Delete(file);
                var backup = new Backup(file);
                bool before = item.Effect;

                item.Backup(backup);
                backup.Save();
                item.Checked = !before;
                if (!item.Configure() || item.Effect == before)
                {
                    failures.Add(name + " apply");
                }
                if (!item.Restore(new Backup(file, true)) || (item.Effect != before && !NotRestoredToEffect.Contains(name)))
                {
                    failures.Add(name + " restore");
                }
            }

            Assert.True(failures.Count == 0, string.Join(", ", failures));
        }

        [Fact]
        public void TurnOnAutoLogonStoresTheAccountFromAMaskedPasswordBox()
        {
            WinAccel.Properties.Settings.Default.UseUserNameThread = false;
            var item = new Item(null, "", null, new TurnOnAutoLogon());
            bool masked = false;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                AutoLogonBox box = Application.OpenForms.OfType<AutoLogonBox>().FirstOrDefault();
                if (box != null)
                {
                    timer.Stop();
                    var passwordBox = (TextBox)typeof(AutoLogonBox).GetField("passwordBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                    masked = passwordBox.PasswordChar != '\0';
                    passwordBox.Text = "secret";
                    ((Button)box.AcceptButton).PerformClick();
                }
            };
            timer.Start();

            item.Checked = true;

            Assert.True(item.Configure());
            Assert.True(masked);
            Assert.Equal("secret", Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Winlogon").GetValue("DefaultPassword"));
        }

        [Fact]
        public void BackupDateReadsBackAfterTheRegionalSettingsChange()
        {
            string file = Path.Combine(Path.GetTempPath(), "backup_culture.xml");
            File.Delete(file);
            CultureInfo culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("en-GB");
                var backup = new Backup(file);
                backup.Save();

                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                Assert.Equal(backup.Date.ToString("yyyy-MM-dd HH:mm:ss"), new Backup(file, true).Date.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CopyKeyToKeepsKeysThatHoldNoValues()
        {
            RegistryUtilities.SetValue(RegistryHive.CurrentUser, @"Software\CopySource\shell\open\command", null, "notepad.exe");
            Registry.CurrentUser.CreateSubKey(@"Software\CopySource\shell\open\ddeexec").Close();

            RegistryUtilities.CopyKeyTo(RegistryHive.CurrentUser, @"Software\CopySource", RegistryHive.CurrentUser, @"Software\CopyTarget");

            Assert.Equal(new[] { "command", "ddeexec" }, Registry.CurrentUser.OpenSubKey(@"Software\CopyTarget\shell\open").GetSubKeyNames().OrderBy(n => n));
        }

        [Fact]
        public void GmailForDefaultMailerHandsMailtoLinksToGmailHandler()
        {
            var item = new Item(null, "", null, new WinAccel.Categories.Misc.GmailForDefaultMailer());
            item.Checked = true;
            Assert.True(item.Configure());

            string command = (string)Registry.ClassesRoot.OpenSubKey(@"mailto\shell\open\command").GetValue("");
            string browserLog;
            GmailHandlerTest.RunMono(command.Replace("%1", "mailto:a@example.com"), out browserLog);

            Assert.Equal("https://mail.google.com/mail/?extsrc=mailto&url=mailto%3aa%40example.com\n", browserLog);
        }

        [Fact]
        public void ExpandStringKeepsItsKindThroughRegistryAndBackup()
        {
            var value = new ExpandString(@"%SystemRoot%\Media\start.wav");
            RegistryUtilities.SetValue(RegistryHive.CurrentUser, @"AppEvents\Test", "ThemeFile", value);
            string file = Path.Combine(Path.GetTempPath(), "backup_expand.xml");
            File.Delete(file);
            var backup = new Backup(file);

            BackupUtilities.SaveValue(backup, RegistryHive.CurrentUser, @"AppEvents\Test", "ThemeFile");
            backup.Save();
            object restored = BackupUtilities.LoadValue(new Backup(file, true), RegistryHive.CurrentUser, @"AppEvents\Test", "ThemeFile");

            Assert.Equal(RegistryValueKind.ExpandString, Registry.CurrentUser.OpenSubKey(@"AppEvents\Test").GetValueKind("ThemeFile"));
            Assert.IsType<ExpandString>(restored);
            Assert.True(restored.Equals(@"%SystemRoot%\Media\start.wav"));
        }

        [Fact]
        public void ResourcesResolve()
        {
            foreach (Type type in typeof(MainForm).Assembly.GetTypes().Where(t => t.GetProperty("ResourceManager", BindingFlags.NonPublic | BindingFlags.Static) != null))
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.NonPublic | BindingFlags.Static)
                    .Where(p => p.PropertyType == typeof(string) || p.PropertyType == typeof(System.Drawing.Bitmap)))
                {
                    Assert.True(property.GetValue(null) != null, type.Name + "." + property.Name);
                }
            }

            using (var form = new MainForm())
            {
                Assert.Equal("WinAccelerator 1.0", form.Text);
            }
        }
    }
}
