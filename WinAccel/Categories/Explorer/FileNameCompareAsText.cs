/*
 * Turns on the per-user Explorer policy value NoStrCmpLogical by writing DWORD 1, and turns it off
 * by deleting the value. Effect is true only when the stored value equals 1. Save and Load copy
 * the value to and from a backup.
 */
using System;

using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
	class FileNameCompareAsText : IOperation
	{
		private const Int32 EFFECT = 0x01;

		private const RegistryHive ROOT = RegistryHive.CurrentUser;

		private const String KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
		private const String VALUE_NAME = "NoStrCmpLogical";

		#region IOperation メンバ

		public Boolean Enabled
		{
			get { return OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2; }
		}

		public Boolean Effect
		{
			get { return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT); }
		}

		public Boolean Execute(Boolean effect)
		{
			if (effect)
			{
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
			}
			else
			{
				RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
			}

			return true;
		}

		public Boolean Save(Backup backup)
		{
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);

			return true;
		}

		public Boolean Load(Backup backup)
		{
			// A backup value that is not an Int32 becomes null here, and that null is passed to
			// SetValue unchanged.
			Int32? previousValue = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as Int32?;

			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, previousValue);

			return true;
		}

		#endregion
	}
}
