/*
 * Hides the Send To entry of the shell context menu by setting the default value of the
 * ContextMenuHandlers Send To key to an empty string. The static constructor picks the hive and
 * key path for each OS. On Win9x it writes HKCR directly. On the NT family it writes the per-user
 * Software\Classes copy and reads back through HKCR under HKCR_KEY_NAME. Execute saves the old
 * value before hiding. Turning the entry back on restores DEFAULT on Win9x, or deletes the
 * per-user key on the NT family.
 */
using System;

using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
	class HideSendTo : IOperation
	{
		private const String DEFAULT = "{7BA4C740-9E81-11CF-99D3-00AA004AE837}";
		private static readonly String EFFECT = String.Empty;

		private static readonly RegistryHive ROOT;

		private static readonly String KEY_NAME;
		private static readonly String HKCR_KEY_NAME;

		/// <summary>
		/// On an OS with no case here, such as Win95 or NT4, ROOT keeps the enum's default value
		/// and both key names stay null.
		/// </summary>
		static HideSendTo()
		{
			switch (OSVersionUtilities.CURRENT_OS)
			{
				case OSType.Win98:
				case OSType.Win98SE:
				case OSType.WinMe:
					ROOT = RegistryHive.ClassesRoot;
					KEY_NAME = HKCR_KEY_NAME = @"AllFilesystemObjects\shellex\ContextMenuHandlers\Send To";
					break;

				case OSType.Win2000:
				case OSType.WinXP:
				case OSType.Win2003:
				case OSType.WinVista:
				case OSType.Win2008:
					ROOT = RegistryHive.CurrentUser;
					HKCR_KEY_NAME = @"AllFilesystemObjects\shellex\ContextMenuHandlers\Send To";
					KEY_NAME = @"Software\Classes\" + HKCR_KEY_NAME;
					break;

				case OSType.Win7:
				case OSType.Win2008R2:
					ROOT = RegistryHive.CurrentUser;
					HKCR_KEY_NAME = @"AllFilesystemObjects\shellex\ContextMenuHandlers\SendTo";
					KEY_NAME = @"Software\Classes\" + HKCR_KEY_NAME;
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
				// Reads through HKCR rather than ROOT, so on the NT family the per-user key
				// written by Execute shows through the merged class view.
				String value = RegistryUtilities.GetDefaultValue(RegistryHive.ClassesRoot, HKCR_KEY_NAME) as String;
				// Both a missing default value (null) and a value equal to EFFECT count as hidden.
				return value == null || EFFECT == value;
			}
		}

		public Boolean Execute(Boolean effect)
		{
			if (effect)
			{
				// Saves to the DEFAULT backup before overwriting, so the old value can be
				// recovered later.
				Save(Backup.DEFAULT);

				RegistryUtilities.SetDefaultValue(ROOT, KEY_NAME, EFFECT);
			}
			else
			{
				// On Win9x the key lives in HKCR itself, so it is rewritten rather than deleted.
				// The value comes from the backup, or is DEFAULT when the backup gives null or an
				// empty string.
				if (OSFlag.Win9x)
				{
					String previousValue = BackupUtilities.LoadDefaultValue(ROOT, KEY_NAME) as String;
					RegistryUtilities.SetDefaultValue(ROOT, KEY_NAME, String.IsNullOrEmpty(previousValue) ? DEFAULT : previousValue);
				}
				else
				{
					// Deleting the per-user override lets HKCR show the machine-wide handler
					// again.
					RegistryUtilities.DeleteKey(ROOT, KEY_NAME);
				}
			}

			return true;
		}

		public Boolean Save(Backup backup)
		{
			BackupUtilities.SaveDefaultValue(backup, ROOT, KEY_NAME);

			return true;
		}

		public Boolean Load(Backup backup)
		{
			// Windows NT, 2000 以降なら DEFAULT がない。
			// NT・Win9x → Win2000・XP・Server2003・Vista・Server2008・7
			// が洒落にならない。
			String previousValue = BackupUtilities.LoadDefaultValue(backup, ROOT, KEY_NAME) as String;

			// When the backup yields no string on the NT family, the per-user key is removed
			// instead of being given a null default. On Win9x a null goes straight to
			// SetDefaultValue.
			if (OSFlag.WinNT && previousValue == null)
			{
				RegistryUtilities.DeleteKey(ROOT, KEY_NAME);
			}
			else
			{
				RegistryUtilities.SetDefaultValue(ROOT, KEY_NAME, previousValue);
			}

			return true;
		}

		#endregion
	}
}
