/*
 * Adds or removes one key-map entry in the shared Scancode Map through KeyMapUtilities, and keeps
 * nothing in a backup.
 */
namespace WinAccel.Categories.Misc {
	using Microsoft.Win32;
	using WinAccel.Utilities;

	class CapsLockToCtrl : IOperation {
		const RegistryHive ROOT = RegistryHive.LocalMachine;
		const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control\Keyboard Layout";
		const string VALUE_NAME = "Scancode Map";

		static readonly byte[] EFFECT = new byte[] { 
			0, 58, 
			0, 29, 
		};

		static readonly byte[] INVERSE = new byte[] { 
			0, 29, 
			0, 58, 
		};
		public bool Enabled {
			get { return OSFlag.Win; }
		}

		public bool Effect {
			get { return KeyMapUtilities.ExistsKeyMaps(EFFECT) && (!KeyMapUtilities.ExistsKeyMaps(INVERSE)); }
		}

		public bool Execute(bool effect) {
			if (effect) {
				KeyMapUtilities.SetKeyMaps(EFFECT);
			}
			else {
				KeyMapUtilities.DeleteKeyMaps(EFFECT);
			}

			// INVERSE equals the second entry of SwapCapsLockForCtrl's table, so it is removed on
			// both paths. Effect also reads false while that entry exists.
			KeyMapUtilities.DeleteKeyMaps(INVERSE);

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
