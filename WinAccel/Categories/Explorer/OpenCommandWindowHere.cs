/*
 * Adds or hides an "Open Command Window Here" verb on the context menus of folders, folder
 * backgrounds and drives, using a plan the static constructor picks once per OS. On Win9x the verb
 * keys are written straight under HKEY_CLASSES_ROOT, and on Win2000/XP/2003 under the per-user
 * HKCU\Software\Classes tree. In both cases Execute writes a label and a command subkey, and
 * turning the item off deletes the key. On Vista and later no verb is created; SUPPORT_EXTENDED
 * switches every method to adding or removing an Extended value on each listed key instead. Save
 * and Load back up and restore the values that Execute changes.
 */
using System.Resources;
using Microsoft.Win32;
using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
    /// <summary>
    /// Defined an Open Command Window Here item.
    /// </summary>
    internal partial class OpenCommandWindowHere : IOperation
    {
        /// <summary>
        /// Appended to a verb key to reach the subkey whose default value holds the command line.
        /// </summary>
        private const string SUB_KEY_COMMAND = @"\command";
        /// <summary>
        /// Value name toggled on Vista and later. Explorer shows a verb carrying it only on
        /// Shift+right-click, so when it is absent the verb shows on a plain right-click.
        /// </summary>
        private const string EXTENDED_VALUE = "Extended";

        /// <summary>
        /// Command line written on Win9x and Win2000/XP/2003. It stays null on Vista and later,
        /// where no command is written.
        /// </summary>
        private static readonly string COMMAND_EFFECT;
        /// <summary>
        /// Hive that Execute, Save and Load work in; it differs per OS.
        /// </summary>
        private static readonly RegistryHive ROOT;
        /// <summary>
        /// Verb key paths relative to ROOT; every method iterates these.
        /// </summary>
        private static readonly string[] KEY_NAMES;
        /// <summary>
        /// The same verb keys as seen from HKEY_CLASSES_ROOT, used by Effect on the older systems.
        /// It stays null on Vista and later.
        /// </summary>
        private static readonly string[] HKCR_KEY_NAMES;
        /// <summary>
        /// True only on Vista/2008/Win7/2008 R2, where it selects the Extended-value branch in
        /// every method.
        /// </summary>
        private static readonly bool SUPPORT_EXTENDED;

        static OpenCommandWindowHere()
        {
            // CommonUtilities.AppendSuffix combines this suffix with each base key (Directory,
            // Drive and so on) to build the verb key paths.
            string keyNameCmd = @"\shell\cmd";

            // Why no need set "%SystemRoot%\system32\cmd.exe"?
            // Because v1.3.3 beta, which is installed on Windows XP,
            // its command is "cmd.exe /s /k pushd "%L"".
            OSType os = OSVersionUtilities.CURRENT_OS;
            // An OS outside these cases leaves every static field at null or false.
            switch (os)
            {
                case OSType.Win98:
                case OSType.Win98SE:
                case OSType.WinMe:
                    {
                        ROOT = RegistryHive.ClassesRoot;
                        // On Win9x both arrays are the same instance, because writes and reads
                        // both go to HKEY_CLASSES_ROOT.
                        KEY_NAMES = HKCR_KEY_NAMES = CommonUtilities.AppendSuffix(keyNameCmd,
                            new string[]
                            {
                                @"Directory",
                                @"Directory\Background",
                                @"Drive",
                                @"CLSID\{450D8FBA-AD25-11D0-98A8-0800361B1103}"
                            }
                        );
                        // command.com stays open (/k) after changing into the clicked folder.
                        COMMAND_EFFECT = @"command.com /k cd ""%L""";
                        break;
                    }
                case OSType.Win2000:
                case OSType.WinXP:
                case OSType.Win2003:
                    {
                        ROOT = RegistryHive.CurrentUser;
                        HKCR_KEY_NAMES = CommonUtilities.AppendSuffix(keyNameCmd,
                            new string[]
                            {
                                @"Directory",
                                @"Directory\Background",
                                @"Drive",
                                @"CLSID\{450D8FBA-AD25-11D0-98A8-0800361B1103}"
                            }
                        );
                        // Writes go to the per-user Software\Classes tree, which Windows merges
                        // into HKEY_CLASSES_ROOT. Effect checks the merged view through
                        // HKCR_KEY_NAMES.
                        KEY_NAMES = CommonUtilities.AppendPrefix(@"Software\Classes\", HKCR_KEY_NAMES);
                        // Unlike cd, pushd also switches drive and maps a UNC path to a temporary
                        // drive letter, so the window opens in the clicked folder.
                        COMMAND_EFFECT = @"cmd.exe /s /k pushd ""%L""";
                        break;
                    }
                case OSType.WinVista:
                case OSType.Win2008:
                    {
                        ROOT = RegistryHive.ClassesRoot;
                        KEY_NAMES = CommonUtilities.AppendSuffix(keyNameCmd,
                            new string[]
                            {
                                @"Directory",
                                @"Directory\Background",
                                @"Drive",
                                @"CLSID\{450D8FBA-AD25-11D0-98A8-0800361B1103}"
                            }
                        );
                        SUPPORT_EXTENDED = true;
                        break;
                    }
                case OSType.Win7:
                case OSType.Win2008R2:
                    {
                        ROOT = RegistryHive.ClassesRoot;
                        // Win7 and 2008 R2 list one key fewer than Vista; the CLSID key is not
                        // touched there.
                        KEY_NAMES = CommonUtilities.AppendSuffix(keyNameCmd, new string[] { @"Directory", @"Directory\Background", @"Drive" });
                        SUPPORT_EXTENDED = true;
                        break;
                    }
            }
        }

        #region IOperation Members

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Enabled
        {
            get { return OSFlag.Win; }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Effect
        {
            get
            {
                // Extended branch: the effect counts as on only when no listed key carries an
                // Extended value. A single key that has one makes the result false.
                if (SUPPORT_EXTENDED)
                {
                    foreach (string keyName in KEY_NAMES)
                    {
                        if (RegistryUtilities.ExistsValue(ROOT, keyName, EXTENDED_VALUE))
                            return false;
                    }
                }
                else // Support Win98.
                {
                    // Older systems: every verb's command subkey, read through HKEY_CLASSES_ROOT,
                    // must hold exactly COMMAND_EFFECT. A command edited by hand therefore reads
                    // as off.
                    foreach (string keyName in HKCR_KEY_NAMES)
                    {
                        if (!RegistryUtilities.EqualsDefaultValue(RegistryHive.ClassesRoot, keyName + SUB_KEY_COMMAND, COMMAND_EFFECT))
                            return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Execute(bool effect)
        {
            if (SUPPORT_EXTENDED)
            {
                foreach (string keyName in KEY_NAMES)
                {
                    if (effect)
                    {
                        // Removing Extended shows the verb on a plain right-click. Setting it back
                        // to an empty string brings back the Shift-only behaviour.
                        RegistryUtilities.DeleteValue(ROOT, keyName, EXTENDED_VALUE);
                    }
                    else
                    {
                        RegistryUtilities.SetValue(ROOT, keyName, EXTENDED_VALUE, string.Empty);
                    }
                }
            }
            else // Support Win98.
            {
                foreach (string keyName in KEY_NAMES)
                {
                    if (effect)
                    {
                        // Writes the menu text TXT_OPEN_COMMAND_WINDOW_HERE as the key's default
                        // value, then the command line in the command subkey.
                        RegistryUtilities.SetDefaultValue(ROOT, keyName, TXT_OPEN_COMMAND_WINDOW_HERE);
                        RegistryUtilities.SetDefaultValue(ROOT, keyName + SUB_KEY_COMMAND, COMMAND_EFFECT);
                    }
                    else
                    {
                        // Turning the item off removes the whole verb key rather than restoring
                        // earlier values; only Load restores a backup.
                        RegistryUtilities.DeleteKey(ROOT, keyName);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Save(Backup backup)
        {
            if (SUPPORT_EXTENDED)
            {
                foreach (string keyName in KEY_NAMES)
                {
                    // Only the Extended value is backed up for each key, matching what this branch
                    // of Execute changes.
                    BackupUtilities.SaveValue(backup, ROOT, keyName, EXTENDED_VALUE);
                }
            }
            else // Support Win98.
            {
                foreach (string keyName in KEY_NAMES)
                {
                    // Both the label and the command default values are saved so that Load can
                    // rebuild the verb.
                    BackupUtilities.SaveDefaultValue(backup, ROOT, keyName);
                    BackupUtilities.SaveDefaultValue(backup, ROOT, keyName + SUB_KEY_COMMAND);
                }
            }
            return true;
        }

        /// <summary>
        /// @Override 
        /// </summary>
        public bool Load(Backup backup)
        {
            if (SUPPORT_EXTENDED)
            {
                foreach (string keyName in KEY_NAMES)
                {
                    string value = BackupUtilities.LoadValue(backup, ROOT, keyName, EXTENDED_VALUE) as string; // Maybe null.
                    // Don't need check: value != null ? value : string.Empty
                    RegistryUtilities.SetValue(ROOT, keyName, EXTENDED_VALUE, value);
                }
            }
            else // Support Win98.
            {
                foreach (string keyName in KEY_NAMES)
                {
                    // A missing or empty label in the backup means the verb did not exist, so the
                    // key is deleted rather than written empty.
                    string value = BackupUtilities.LoadDefaultValue(backup, ROOT, keyName) as string; // Maybe null.
                    if (string.IsNullOrEmpty(value))
                    {
                        RegistryUtilities.DeleteKey(ROOT, keyName);
                    }
                    else
                    {
                        RegistryUtilities.SetDefaultValue(ROOT, keyName, value);

                        value = BackupUtilities.LoadDefaultValue(backup, ROOT, keyName + SUB_KEY_COMMAND) as string; // Don't need check it is null here.
                        // The command is restored only when a label was restored, which keeps the
                        // label and command together.
                        RegistryUtilities.SetDefaultValue(ROOT, keyName + SUB_KEY_COMMAND, value);
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
