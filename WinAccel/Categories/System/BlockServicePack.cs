/*
 * Sets a Windows Update policy DWORD under HKLM to 1 on the listed Windows versions. Effect is on
 * only when the value equals 1, and Save and Load keep and write back that single value.
 */
namespace WinAccel.Categories.System {
	using Microsoft.Win32;
	using WinAccel.Utilities;

	class BlockServicePack : IOperation {
		const int EFFECT = 1;
		const RegistryHive ROOT = RegistryHive.LocalMachine;
		const string KEY_NAME = @"SOFTWARE\Policies\Microsoft\Windows\WindowsUpdate";
		const string VALUE_NAME = "DoNotAllowSP";

		public bool Enabled {
			get { return OSFlag.WinXP || OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2; }
		}

		public bool Effect {
			get { return RegistryUtilities.EqualsValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT); }
		}

		public bool Execute(bool effect) {
			if (effect) {
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, EFFECT);
			}
			else {
				// Turning the item off deletes the value instead of writing 0, so Effect then
				// reads false.
				RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
			}

			return true;
		}

		public bool Save(Backup backup) {
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
			return true;
		}

		public bool Load(Backup backup) {
			var value = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as int?;
			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, value);

			return true;
		}
	}
}
