/*
 * Keeps an in-memory list of the key-map entries stored in the HKLM Scancode Map value, and
 * rewrites the value whenever entries are added or removed. Each entry is one 4-byte group. On
 * little-endian machines the list holds it with its bytes reversed from registry order, so it
 * matches the byte tables the operations pass in. The static constructor fills the list once, and
 * only ReadKeyMaps refills it, so any other writer of the value must call ReadKeyMaps afterwards.
 */
namespace WinAccel.Utilities {
	using System;
	using System.Collections.Generic;
	using Microsoft.Win32;

	static class KeyMapUtilities {
		const RegistryHive ROOT = RegistryHive.LocalMachine;
		const string KEY_NAME = @"SYSTEM\CurrentControlSet\Control\Keyboard Layout";
		const string VALUE_NAME = "Scancode Map";
		const int BYTES_ARRAY_LENGTH = 4;

		static readonly byte[] ZERO_BYTES_ARRAY = new byte[BYTES_ARRAY_LENGTH];
		static readonly List<byte[]> keyMapList = new List<byte[]>();

		static KeyMapUtilities() {
			ReadKeyMaps();
		}

		/// <summary>
		/// Reads the list again from the Scancode Map value, as it stands after a restore writes it.
		/// </summary>
		internal static void ReadKeyMaps() {
			keyMapList.Clear();
			var scancode_map = RegistryUtilities.GetValue(ROOT, KEY_NAME, VALUE_NAME) as byte[];

			if (scancode_map != null) {
				var bytes_array = ConvertToBytesArray(scancode_map);

				for (int i = 0; i < bytes_array.Length; ++i) {
					// The first three groups are the two header groups and the entry count. A
					// final all-zero group is the terminator and is skipped.
					if (i >= 3) {
						if (i == bytes_array.Length - 1 && ArrayUtilities.Equals(bytes_array[i], ZERO_BYTES_ARRAY)) {
							continue;
						}

						if (BitConverter.IsLittleEndian) {
							Array.Reverse(bytes_array[i]);
						}

						keyMapList.Add(bytes_array[i]);
					}
				}
			}
		}

		static byte[] GenerateScancodeMap() {
			var map = new List<byte[]>();

			map.Add(ZERO_BYTES_ARRAY);
			map.Add(ZERO_BYTES_ARRAY);
			// The count includes the terminator. With one entry the map is 5 groups or 20 bytes,
			// and the count is 2.
			map.Add(BitConverter.GetBytes(keyMapList.Count + 1));

			foreach (var bytes in keyMapList) {
				if (BitConverter.IsLittleEndian) {
					// A clone is reversed so that list entries keep their own byte order for later
					// comparisons.
					var reversed = (byte[])bytes.Clone();
					Array.Reverse(reversed);

					map.Add(reversed);
				}
				else {
					map.Add(bytes);
				}
			}

			map.Add(ZERO_BYTES_ARRAY);

			if (!(map.Count == keyMapList.Count + BYTES_ARRAY_LENGTH)) {
				System.Diagnostics.Debug.Fail("ˆÙí‚È‚¢");
			}

			return ConvertToBytes(map.ToArray());
		}

		static byte[][] ConvertToBytesArray(byte[] bytes) {
			// Integer division drops trailing bytes: a 10-byte input yields two groups and ignores
			// the last two bytes.
			var bytesArray = new byte[bytes.Length / BYTES_ARRAY_LENGTH][];

			if (!(bytesArray.Length * BYTES_ARRAY_LENGTH == bytes.Length)) {
				System.Diagnostics.Debug.Fail("ˆÙí‚È‚¢");
			}

			for (int i = 0; i < bytesArray.Length; ++i) {
				bytesArray[i] = new byte[BYTES_ARRAY_LENGTH];
				Array.Copy(bytes, i * bytesArray[i].Length, bytesArray[i], 0, bytesArray[i].Length);
			}

			return bytesArray;
		}

		static byte[] ConvertToBytes(byte[][] bytesArray) {
			byte[] bytes = new byte[bytesArray.Length * BYTES_ARRAY_LENGTH];

			for (int i = 0; i < bytesArray.Length; ++i) {
				if (!(bytesArray[i].Length == BYTES_ARRAY_LENGTH)) {
					System.Diagnostics.Debug.Fail("ˆÙí‚È‚¢");
				}

				for (int j = 0; j < bytesArray[i].Length; ++j) {
					bytes[i * bytesArray[i].Length + j] = bytesArray[i][j];
				}
			}

			return bytes;
		}

		/// <summary>
		/// True only when every 4-byte group is in the list. An empty input gives true.
		/// </summary>
		internal static bool ExistsKeyMaps(byte[] keyMaps) {
			foreach (var keyMap in ConvertToBytesArray(keyMaps)) {
				if (!ExistsKeyMap(keyMap)) {
					return false;
				}
			}

			return true;
		}

		static bool ExistsKeyMap(byte[] keyMap) {
			return IndexOfKeyMap(keyMap) >= 0;
		}

		static int IndexOfKeyMap(byte[] keyMap) {
			for (int i = 0; i < keyMapList.Count; ++i) {
				if (ArrayUtilities.Equals(keyMapList[i], keyMap)) {
					return i;
				}
			}

			return -1;
		}

		internal static void SetKeyMaps(byte[] keyMaps) {
			foreach (var keyMap in ConvertToBytesArray(keyMaps)) {
				if (!ExistsKeyMap(keyMap)) {
					keyMapList.Add(keyMap);
				}
			}

			RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, GenerateScancodeMap());
		}

		internal static void DeleteKeyMaps(byte[] keyMaps) {
			foreach (var keyMap in ConvertToBytesArray(keyMaps)) {
				int index = IndexOfKeyMap(keyMap);
				if (index >= 0) {
					keyMapList.RemoveAt(index);
				}
			}

			// With no entries left, the value is deleted rather than written with only the header
			// and terminator.
			if (keyMapList.Count == 0) {
				RegistryUtilities.DeleteValue(ROOT, KEY_NAME, VALUE_NAME);
			}
			else {
				RegistryUtilities.SetValue(ROOT, KEY_NAME, VALUE_NAME, GenerateScancodeMap());
			}
		}
	}
}
