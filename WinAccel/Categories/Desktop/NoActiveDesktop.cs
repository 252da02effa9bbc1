/*
 * Manages the NoActiveDesktop policy under the current user's Explorer policies key, together with
 * the ForceActiveDesktopOn and NoActiveDesktopChanges values in the same key. Effect, Execute,
 * Save and Load all read or write these three values.
 */
using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Desktop
{
    #region NoActiveDesktop
	internal class NoActiveDesktop : IOperation
	{
        private const int EFFECT = 1;
		private const RegistryHive ROOT = RegistryHive.CurrentUser;
		private const string KEY_NAME = "Software\\Microsoft\\Windows\\CurrentVersion\\Policies\\Explorer";
		private const string VALUE_NAME = "NoActiveDesktop";
        private const string FORCE_ON = "ForceActiveDesktopOn";
		private const string NO_CHANGES = "NoActiveDesktopChanges";
		
		#region IOperation members
		
		public bool Enabled
		{
			get
			{
                return OSFlag.Win98 || OSFlag.Win98SE || OSFlag.WinMe || OSFlag.Win2000
                        || OSFlag.WinXP || OSFlag.Win2003;
			}
		}
		
		public bool Effect
		{
			get
			{
				// A ForceActiveDesktopOn of 1 overrides the setting, so Effect reports false even
				// when NoActiveDesktop is also 1.
				if (RegistryUtilities.EqualsValue(ROOT, KEY_NAME, FORCE_ON, EFFECT))
				{
					return false;
				}
                else
                {
                    return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
                }
			}
		}
		
		public bool Execute(bool effect)
		{
			if (effect)
			{
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
				// Removing ForceActiveDesktopOn is what lets Effect read true afterwards; left at
				// 1, it would keep Effect false.
				RegistryUtilities.DeleteValue(ROOT, KEY_NAME, FORCE_ON);
			}
			else
			{
                RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
				// Turning the effect off leaves ForceActiveDesktopOn as it is and clears only the
				// other two values.
				RegistryUtilities.DeleteValue(ROOT, KEY_NAME, NO_CHANGES);
			}
			
			return true;
		}
		
		public bool Save(Backup backup)
		{
			// All three values are recorded, so Load can restore each one, including the values
			// that Execute deletes.
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, FORCE_ON);
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, NO_CHANGES);
			return true;
		}
		
		public bool Load(Backup backup)
		{
			int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);
			
			value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, FORCE_ON) as int?;
			RegistryUtilities.SetValue(ROOT, KEY_NAME, FORCE_ON, value);
			
			value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, NO_CHANGES) as int?;
			RegistryUtilities.SetValue(ROOT, KEY_NAME, NO_CHANGES, value);

            return true;
		}

        #endregion
	}

    #endregion
}
