/*
 * Writes the string "no" to "Use Search Asst" under the per-user CabinetState key to turn the
 * search assistant off, and deletes the value to turn it back on. Effect is true only for exactly
 * "no". Only the XP and Server 2003 flags enable the operation. Save and Load copy the value
 * through a backup.
 */
using System;

using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
	class NoSearchCompanion : IOperation
	{
		private const String EFFECT = "no";

		private const RegistryHive ROOT = RegistryHive.CurrentUser;

		private const String KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Explorer\CabinetState";
		private const String VALUE_NAME = "Use Search Asst";

		#region IOperation メンバ

		public Boolean Enabled
		{
			get { return OSFlag.WinXP || OSFlag.Win2003; }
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
			// A backup value that is not a string becomes null before it is written back.
			String previousValue
				= BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as String;

			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, previousValue);

			return true;
		}

		#endregion
	}
}
