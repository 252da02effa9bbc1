/*
 * Switches DisablePagingExecutive under the HKLM Memory Management key between 1 and 0. Save and
 * Load copy the value to and from a Backup.
 */
using System;

using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.System
{
    internal class DisableKernelPaging : IOperation
    {
        private const int EFFECT = 1, DEFAULT = 0;

        private const RegistryHive ROOT = RegistryHive.LocalMachine;
        private const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control\Session Manager\Memory Management";
        private const string VALUE_NAME = "DisablePagingExecutive";

        /// <summary>
        /// Offered whenever OSFlag.WinNT is set.
        /// </summary>
        public bool Enabled { get { return OSFlag.WinNT; } }

        public bool Effect
        {
            get
            {
                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
            }
        }

        public bool Execute(bool effect)
        {
            // Turning the effect off writes DEFAULT (0) directly instead of restoring a saved
            // value.
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, effect ? EFFECT : DEFAULT);
            return true;
        }

        public bool Save(Backup backup)
        {
            BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
            return true;
        }

        public bool Load(Backup backup)
        {
            // Any stored value that is not an int becomes null here.
            int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
            return true;
        }
    }
}
