/*
 * Switches balloon tips under the current user's Explorer Advanced key: Effect checks whether
 * EnableBalloonTips holds 0, Execute writes or removes that value, and Save/Load carry its earlier
 * state through a Backup.
 */
using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Desktop
{
    #region DisableBalloonTips
	internal class DisableBalloonTips : IOperation
	{
        private const int EFFECT = 0;
		private const RegistryHive ROOT = RegistryHive.CurrentUser;
		private const string KEY_NAME = "Software\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Advanced";
		private const string VALUE_NAME = "EnableBalloonTips";
		
		#region IOperation members
		
		public bool Enabled
		{
			get
			{
                // Only XP and later NT versions count, so the operation is not offered on 9x, 2000
                // or older NT.
                return OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2;
			}
		}
		
		public bool Effect
		{
			get
			{
                return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
			}
		}

		public bool Execute(bool effect)
		{
			if (effect)
			{
                RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
			}
			else
			{
                // Turning the effect off removes the value instead of writing a nonzero one.
                RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
			}
			
			return true;
		}
		
		public bool Save(Backup backup)
		{
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
			return true;
		}
		
		public bool Load(Backup backup)
		{
            // The cast uses as, so a missing or non-int backup entry reaches SetValue as null.
            int? value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
            RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);

            return true;
		}

        #endregion
	}

    #endregion
}
