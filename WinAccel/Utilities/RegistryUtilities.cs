using Microsoft.Win32;
using System;
using System.IO;
using System.Security;
using WinAccel.Properties;

namespace WinAccel.Utilities
{
    /// <summary>
    /// Provides Windows Registry decoding features.
    /// </summary>
    static class RegistryUtilities
    {
        /// <summary>
        /// Maps a hive enum to the matching predefined root key. Any value outside the listed hives
        /// gives null, and every caller dereferences the result straight away, so such a hive ends
        /// in a NullReferenceException rather than a handled error.
        /// </summary>
        static RegistryKey GetRootKey(RegistryHive root)
        {
            switch (root)
            {
                case RegistryHive.ClassesRoot: return Registry.ClassesRoot;
                case RegistryHive.CurrentConfig: return Registry.CurrentConfig;
                case RegistryHive.CurrentUser: return Registry.CurrentUser;
                case RegistryHive.DynData: return Registry.DynData;
                case RegistryHive.LocalMachine: return Registry.LocalMachine;
                case RegistryHive.PerformanceData: return Registry.PerformanceData;
                case RegistryHive.Users: return Registry.Users;
                default: 
                    // Not support
                    return null;
            }
        }

        /// <summary>
        /// Gets a specified value from the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <returns>The value associated with valueName.</returns>
        internal static object GetValue(RegistryHive root, string keyName, string valueName)
        {
            // Read failures caused by permissions are reported to the user and turn into a null
            // result. A missing key or value also gives null, so callers cannot tell "absent" from
            // "not readable".
            try
            {
                using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        // DoNotExpandEnvironmentNames keeps placeholders such as %SystemRoot%
                        // unexpanded, so a value that is saved and later written back keeps its
                        // original text.
                        object value = key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);

                        // Return a ExpandString if the value is an expandable string.
                        if (value is string && RegistryValueKind.ExpandString.Equals(key.GetValueKind(valueName)))
                        {
                            // Wrapping the string in ExpandString keeps the REG_EXPAND_SZ kind.
                            // SetValue checks for this wrapper and writes the value back as
                            // ExpandString instead of a plain string.
                            value = new ExpandString((string)value);
                        }

                        return value;
                    }
                }
            }
            catch (SecurityException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            return null;
        }

        /// <summary>
        /// Gets the default value in the specified key from the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <returns>The default value associated with valueName.</returns>
        internal static object GetDefaultValue(RegistryHive root, string keyName)
        {
            return GetValue(root, keyName, null);
        }

        /// <summary>
        /// Determines whether the specified value in the registry equals value.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <param name="other">An object to compare to value.</param>
        /// <returns>true if the value equals other; otherwise, false.</returns>
        internal static bool EqualsValue(RegistryHive root, string keyName, string valueName, object other)
        {
            // A null from GetValue means missing or unreadable, and both count as "not equal",
            // even when other is also null.
            object value = GetValue(root, keyName, valueName);
            if (value == null)
            {
                return false;
            }
            // Arrays such as REG_BINARY byte[] or REG_MULTI_SZ string[] are compared element by
            // element, because Equals on two arrays only compares references. If other is not an
            // array, other as Array passes null.
            if (value is Array)
            {
                // Make sure the value can compare with the registry value.
                return ArrayUtilities.Equals((Array)value, other as Array);
            }
            // Registry DWORDs come back as boxed int, so other must be an int too. A long or uint
            // with the same number does not count as equal.
            return value.Equals(other);
        }

        /// <summary>
        /// Determines whether the default value in the specified key in the registry equals value.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="other">An object to compare to value.</param>
        /// <returns>true if the value equals other; otherwise, false.</returns>
        internal static bool EqualsDefaultValue(RegistryHive root, string keyName, object value)
        {
            return EqualsValue(root, keyName, null, value);
        }

        /// <summary>
        /// Determines whether the specified value exists in the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <returns>true if the value exists; otherwise, false.</returns>
        internal static bool ExistsValue(RegistryHive root, string keyName, string valueName)
        {
            // This also returns false when the key cannot be read, because GetValue returns null
            // in that case too.
            return GetValue(root, keyName, valueName) != null;
        }

        /// <summary>
        /// Determines whether the default value exists in the specified key in the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <returns>true if the value exists; otherwise, false.</returns>
        internal static bool ExistsDefaultValue(RegistryHive root, string keyName)
        {
            return ExistsValue(root, keyName, null);
        }

        /// <summary>
        /// Determines whether the specified key exists in the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <returns>true if the value exists; otherwise, false.</returns>
        internal static bool ExistsKey(RegistryHive root, string keyName)
        {
            // Only SecurityException is caught here, so an UnauthorizedAccessException reaches the
            // caller. A denied read is reported as a message and gives false.
            try
            {
                using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName))
                {
                    return key != null;
                }
            }
            catch (SecurityException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            return false;
        }

        /// <summary>
        /// Sets a specified registry value.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <param name="value">A value.</param>
        internal static void SetValue(RegistryHive root, string keyName, string valueName, object value)
        {
            // Unknown lets RegistryKey infer the kind from the CLR type, for example int to DWord
            // and byte[] to Binary. Only the ExpandString wrapper selects REG_EXPAND_SZ.
            RegistryValueKind valueKind = value is ExpandString ? RegistryValueKind.ExpandString : RegistryValueKind.Unknown;
            SetValue(root, keyName, valueName, value, valueKind);
        }

        /// <summary>
        /// Sets a specified registry value.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">A value name.</param>
        /// <param name="value">A value.</param>
        internal static void SetValue(RegistryHive root, string keyName, string valueName, object value, RegistryValueKind valueKind)
        {
            // A null value means "value absent", so restoring a backup entry that had no value
            // removes the current value instead of writing null.
            if (value == null)
            {
                DeleteValue(root, keyName, valueName); // Delete the value if the new value is null.
                return;
            }

            try
            {
                // CreateSubKey opens the key for writing and creates any missing part of the path,
                // so setting a value under a key that does not exist yet still works.
                using (RegistryKey key = GetRootKey(root).CreateSubKey(keyName))
                {
                    // Mono's registry takes neither the Unknown kind nor a non-string object for
                    // REG_EXPAND_SZ, so the kind is inferred by the two-argument SetValue and an
                    // ExpandString is passed as its text, as Windows' SetValue does itself.
                    if (valueKind == RegistryValueKind.Unknown)
                    {
                        key.SetValue(valueName, value);
                    }
                    else
                    {
                        key.SetValue(valueName, value is ExpandString ? value.ToString() : value, valueKind);
                    }
                }
            }
            catch (SecurityException)
            {
                // Write failures are both shown and rethrown, unlike read failures, so the caller
                // does not treat a failed change as applied.
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyWritePermissionError, keyName));
                throw;
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyWritePermissionError, keyName));
                throw;
            }
        }

        /// <summary>
        /// Sets the default value in the specified key in the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="value">A value.</param>
        internal static void SetDefaultValue(RegistryHive root, string keyName, object value)
        {
            SetValue(root, keyName, null, value);
        }

        /// <summary>
        /// Deletes the specified value from the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        /// <param name="valueName">The name of the value to be deleted</param>
        internal static void DeleteValue(RegistryHive root, string keyName, string valueName)
        {
            // A null name is turned into the empty name, which addresses the key's default value.
            if (valueName == null)
            {
                valueName = string.Empty;
            }

            try
            {
                // Check if the specified value exists in the registry.
                using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName))
                {
                    // This first checks with a read-only handle, so a value that is already absent
                    // returns without needing write access. No permission error is raised for a
                    // no-op delete.
                    if (key == null || key.GetValue(valueName) == null)
                    {
                        return; // Value does not exist. Exit the function.
                    }
                }

                // Delete the specified value.
                using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName, true))
                {
                    if (key != null)
                    {
                        // throwOnMissingValue is false, so a value removed between the check and
                        // this call does not throw.
                        key.DeleteValue(valueName, false); // Value exists. Delete it now.
                    }
                }
            }
            catch (SecurityException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryValueDeletePermissionError, valueName));
                throw;
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryValueDeletePermissionError, valueName));
                throw;
            }
        }

        /// <summary>
        /// Deletes the default value from the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A key name.</param>
        internal static void DeleteDefaultValue(RegistryHive root, string keyName)
        {
            DeleteValue(root, keyName, string.Empty);
        }

        /// <summary>
        /// Deletes the specified subkey tree and its subkeys from the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="deleteKeyName">A key to be deleted.</param>
        internal static void DeleteKey(RegistryHive root, string deleteKeyName)
        {
            // This splits the path at the last backslash into parent and leaf. For example,
            // "A\B\C" gives the parent "A\B" and the leaf "C", while "A" has no parent and is
            // deleted from the root.
            int index = deleteKeyName.LastIndexOf(CommonUtilities.KEY_SEPARATOR);
            if (index == -1)
            {
                // Delete directly if the specified key is one level down under the root key.
                DeleteSubKey(root, null, deleteKeyName);
            }
            else
            {
                DeleteSubKey(root, deleteKeyName.Substring(0, index), deleteKeyName.Substring(index + 1)); // Delete recursively.
            }
        }

        /// <summary>
        /// Deletes the specified subkey tree and its subkeys from the registry.
        /// </summary>
        /// <param name="root">A root key.</param>
        /// <param name="keyName">A parent key name.</param>
        /// <param name="subKeyName">A subkey to be deleted.</param>
        internal static void DeleteSubKey(RegistryHive root, string keyName, string subKeyName)
        {
            try
            {
                // A root-level subkey is checked for existence first, because DeleteSubKeyTree
                // throws when the subkey is missing.
                if (string.IsNullOrEmpty(keyName) && ExistsKey(root, subKeyName))
                {
                    GetRootKey(root).DeleteSubKeyTree(subKeyName);
                }
                else
                {
                    // When the subkey is at the root but does not exist, the code falls through to
                    // this branch with an empty or null parent name.
                    using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName, true))
                    {
                        if (key != null)
                        {
                            // DeleteSubKeyTree throws ArgumentException when the subkey is
                            // missing. The empty ArgumentException catch below absorbs that, so
                            // deleting an absent key is a no-op.
                            key.DeleteSubKeyTree(subKeyName); // Subkey exists. Delete it now.
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
            }
            catch (SecurityException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyDeletePermissionError, subKeyName));
                throw;
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyDeletePermissionError, subKeyName));
                throw;
            }
        }

        /// <summary>
        /// Gets the names of all the values in the specified key in the registry.
        /// </summary>
        /// <returns>The names of all the values in the specified key in the registry.</returns>
        internal static string[] GetValueNames(RegistryHive root, string keyName)
        {
            // An IOException here means the key was marked for deletion while it was open. On any
            // handled error, or when the key is missing, an empty array is returned so callers can
            // loop over the result without null checks.
            try
            {
                using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        return key.GetValueNames();
                    }
                }
            }
            catch (SecurityException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            catch (IOException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_AccessDeletedRegistryKey, keyName));
            }
            return new string[0];
        }

        /// <summary>
        /// Gets the names of all the subkeys in the specified key in the registry.
        /// </summary>
        /// <returns>The names of all the subkeys in the specified key in the registry.</returns>
        internal static string[] GetKeyNames(RegistryHive root, string keyName)
        {
            try
            {
                using (RegistryKey key = GetRootKey(root).OpenSubKey(keyName))
                {
                    if (key != null)
                    {
                        return key.GetSubKeyNames();
                    }
                }
            }
            catch (SecurityException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_RegistryKeyReadPermissionError, keyName));
            }
            catch (IOException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_AccessDeletedRegistryKey, keyName));
            }
            return new string[0];
        }

        /// <summary>
        /// Copys the specified source key with its subkeys into the destination key in the registry.
        /// </summary>
        /// <param name="rootFrom">A root key of source.</param>
        /// <param name="keyFrom">A key name of source.</param>
        /// <param name="rootTo">A root key of destination.</param>
        /// <param name="keyTo">A key name of destination.</param>
        internal static void CopyKeyTo(RegistryHive rootFrom, string keyFrom, RegistryHive rootTo, string keyTo)
        {
            // The destination key is created first, so a source key that holds no values is
            // copied too.
            if (ExistsKey(rootFrom, keyFrom))
            {
                using (GetRootKey(rootTo).CreateSubKey(keyTo)) { }
            }

            // Copy subkeys from the source key to the destination key.
            foreach (string subKeyName in GetKeyNames(rootFrom, keyFrom))
            {
                // Subkeys are copied first by recursion and the values of this key after them.
                CopyKeyTo(rootFrom, CommonUtilities.JoinKey(keyFrom, subKeyName), rootTo, CommonUtilities.JoinKey(keyTo, subKeyName));
            }

            // Copy values from the source key to the destination key.
            foreach (string valueName in GetValueNames(rootFrom, keyFrom))
            {
                // Values are copied through GetValue and SetValue, so an expandable string keeps
                // its kind. A value that cannot be read comes back as null, and SetValue then
                // deletes that value at the destination instead of copying it.
                SetValue(rootTo, keyTo, valueName, GetValue(rootFrom, keyFrom, valueName));
            }
        }
    }
}
