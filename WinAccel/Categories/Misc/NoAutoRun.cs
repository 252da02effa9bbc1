/*
 * Disables AutoRun for all drive types through the per-user NoDriveTypeAutoRun policy value. The
 * value is a 4-byte binary on Win9x and a DWORD on the NT family, so Effect, Execute and Load each
 * branch on OSFlag.Win9x. Execute saves to the DEFAULT backup before writing the 0xFF mask, and
 * turning it off runs Load on that backup. The static constructor picks the per-OS value that Load
 * writes when the backup holds nothing of the expected type.
 */
using System;

using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Misc
{
	class NoAutoRun : IOperation
	{
		private const Int32 EFFECT_NT = 0xFF; // ALL DISABLE

		/// <summary>
		/// The same 0xFF mask in binary form, carried in the first of four bytes.
		/// </summary>
		private static readonly Byte[] EFFECT_9X = { 0xFF, 0x00, 0x00, 0x00 }; // ALL DISABLE

		private static readonly Byte[] DEFAULT_9X;

		/// <summary>
		/// Stays null on Vista and later and on any OS missing from the switch. DEFAULT_9X is set
		/// only for the Win9x cases.
		/// </summary>
		private static readonly Int32? DEFAULT_NT;

		private const RegistryHive ROOT = RegistryHive.CurrentUser;

		private const String KEY_NAME = @"Software\Microsoft\Windows\CurrentVersion\Policies\Explorer";
		private const String VALUE_NAME = "NoDriveTypeAutoRun";

		static NoAutoRun()
		{
			switch (OSVersionUtilities.CURRENT_OS)
			{
				case OSType.WinVista:
				case OSType.Win2008:
				case OSType.Win7:
				case OSType.Win2008R2:
					DEFAULT_NT = null; // ALL ENABLE (7, Vista)
					break;

				case OSType.WinXP:
				case OSType.Win2003:
					DEFAULT_NT = 0x91; // ALL ENABLE (XP, Server2003)
					break;

				case OSType.Win2000:
					DEFAULT_NT = 0x95; // ALL ENABLE (2000)
					break;

				case OSType.Win98:
				case OSType.Win98SE:
				case OSType.WinMe:
					// ALL ENABLE (me, 98SE, 98)
					DEFAULT_9X = new Byte[] { 0x95, 0x00, 0x00, 0x00 };
					break;
			}
		}

		#region IOperation メンバ

		public Boolean Enabled
		{
			get { return OSFlag.Win; }
		}

		public Boolean Effect
		{
			get
			{
				if (OSFlag.Win9x)
				{
					return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT_9X);
				}
				else
				{
					return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT_NT);
				}
			}
		}

		public Boolean Execute(Boolean effect)
		{
			if (effect)
			{
				this.Save(Backup.DEFAULT);

				if (OSFlag.Win9x)
				{
					RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT_9X);
				}
				else
				{
					RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT_NT);
				}
			}
			else
			{
				this.Load(Backup.DEFAULT);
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
			if (OSFlag.Win9x)
			{
				Byte[] previousValue = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as Byte[];
				// For example, on Windows 98 with an empty backup, {0x95, 0x00, 0x00, 0x00} is
				// written.
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, previousValue == null ? DEFAULT_9X : previousValue);
			}
			else
			{
				Int32? previousValue = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as Int32?;
				// For example, on XP with an empty backup, 0x91 is written. On Vista or 7,
				// DEFAULT_NT is null, so null is passed to SetValue.
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, previousValue == null ? DEFAULT_NT : previousValue);
			}

			return true;
		}

		#endregion
	}
}
