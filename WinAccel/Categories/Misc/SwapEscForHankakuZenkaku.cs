/*
 * Adds or removes two mirrored key-map entries in the shared Scancode Map through KeyMapUtilities.
 * Effect needs both entries present, and Save and Load keep nothing.
 */
namespace WinAccel.Categories.Misc {
	using Microsoft.Win32;
	using WinAccel.Utilities;

	class SwapEscForHankakuZenkaku : IOperation {
		const RegistryHive ROOT = RegistryHive.LocalMachine;
		const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control\Keyboard Layout";
		const string VALUE_NAME = "Scancode Map";

		static readonly byte[] EFFECT = new byte[] { 
			0, 1, 
			0, 41, 
			0, 41, 
			0, 1, 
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
				// Only these two entries are removed. Other entries stay, and the value is deleted
				// once none remain.
				KeyMapUtilities.DeleteKeyMaps(EFFECT);
			}

			return true;
		}

		public bool Save(Backup backup) {
			return true;
		}

		public bool Load(Backup backup) {
			return true;
		}
	}
}
