/*
 * Adds or removes two mirrored key-map entries through KeyMapUtilities. Its backup holds the whole
 * Scancode Map value rather than just these entries.
 */
namespace WinAccel.Categories.Misc {
	using Microsoft.Win32;
	using WinAccel.Utilities;

	class SwapCapsLockForCtrl : IOperation {
		const RegistryHive ROOT = RegistryHive.LocalMachine;
		const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control\Keyboard Layout";
		const string VALUE_NAME = "Scancode Map";

		static readonly byte[] EFFECT = new byte[] { 
			0, 58, 
			0, 29, 
			0, 29, 
			0, 58, 
		};

		public bool Enabled {
			get { return OSFlag.Win; }
		}

		public bool Effect {
			get { return KeyMapUtilities.ExistsKeyMaps(EFFECT); }
		}

		public bool Execute(bool effect) {
			if (effect) {
				KeyMapUtilities.SetKeyMaps(EFFECT);
			}
			else {
				KeyMapUtilities.DeleteKeyMaps(EFFECT);
			}

			return true;
		}

		public bool Save(Backup backup) {
			BackupUtilities.SaveValue(backup, ROOT, KEY_NAME, VALUE_NAME);
			return true;
		}

		public bool Load(Backup backup) {
			var scancode_map = BackupUtilities.LoadValue(backup, ROOT, KEY_NAME, VALUE_NAME) as byte[];
			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, scancode_map);
			// Reloads KeyMapUtilities' cached entry list from the value just written. Without
			// this, a later set or delete would rebuild the map from the old list and overwrite
			// the restore.
			KeyMapUtilities.ReadKeyMaps();
			return true;
		}
	}
}
