/*
 * Gathers OS-level helpers: a cached check for the built-in Administrator account, 64-bit OS
 * detection, building a command-prompt string, creating shortcuts through the WSH COM library, and
 * checking local user names. The user-name check has two parts. StartUserNameThread starts a
 * background thread that walks the WinNT directory provider into userNameList. ExistsUserAccount
 * waits for that thread and then searches the list, so it relies on the thread already having been
 * created. AbortUserNameThread stops the walk if it is still running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;

using IWshRuntimeLibrary;

using WinAccel.Properties;

namespace WinAccel.Utilities
{
	internal static class OSUtilities
	{
		[DllImport("kernel32.dll")]
		private static extern IntPtr GetModuleHandle(String lpModuleName);

		[DllImport("kernel32.dll")]
		private static extern IntPtr GetProcAddress(IntPtr hModule, String procName);

		[DllImport("kernel32.dll")]
		private static extern Boolean IsWow64Process(IntPtr hProcess, out Boolean lpSystemInfo);

		private const String ADMINISTRATOR = "Administrator";

		/// <summary>
		/// Null until IsBuiltinAdministrator first runs; after that the result is reused.
		/// </summary>
		private static Boolean? isBuiltinAdministrator;
		private static List<String> userNameList;
		private static Thread userNameThread;

		internal static Boolean IsBuiltinAdministrator()
		{
			if (isBuiltinAdministrator == null)
			{
				WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
				SecurityIdentifier sid
					= new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

				if (principal.IsInRole(sid))
				{
					// Being in the Administrators group is not enough. The account must also be
					// named "Administrator", or its profile path must end with that name. For
					// example, a group member named "admin" with a profile ending in "admin" gets
					// false.
					isBuiltinAdministrator
						= Environment.UserName == ADMINISTRATOR
						|| Environment.GetEnvironmentVariable("userprofile").EndsWith(ADMINISTRATOR);
				}
				else
				{
					isBuiltinAdministrator = false;
				}
			}

			return isBuiltinAdministrator.Value;
		}

		internal static Boolean Is64BitOperatingSystem
		{
			get
			{
				// A pointer size of 8 means a 64-bit process, which implies a 64-bit OS. A 32-bit
				// process first looks up the IsWow64Process export, because it may be absent, and
				// then calls it. If the export is missing or the call fails, the result is false.
				if (IntPtr.Size == 4)
				{
					IntPtr ptr = GetProcAddress(GetModuleHandle("kernel32.dll"), "IsWow64Process");
					if (ptr != IntPtr.Zero)
					{
						Boolean wow64;
						if (IsWow64Process(Process.GetCurrentProcess().Handle, out wow64))
						{
							return wow64;
						}
					}

					return false;
				}

				return true;
			}
		}

		/// <summary>
		/// Uses command.com on Win9x and cmd.exe otherwise. The parameters are joined with spaces
		/// and then combined with the shell name; with no parameters, only the shell name is
		/// returned.
		/// </summary>
		internal static String GetPromptCommand(params String[] parameters)
		{
			String command = OSFlag.Win9x ? "command.com" : "cmd.exe";

			if (parameters.Length == 0)
			{
				return command;
			}

			return CommonUtilities.Join(" ", new String[] { command, String.Join(" ", parameters) });
		}

		/// <summary>
		/// Creates a shortcut with a normal window and no arguments, description or icon.
		/// </summary>
		internal static Boolean CreateShortcut(String targetPath, String shortcutPath)
		{
			return CreateShortcut(targetPath, null, shortcutPath, null, null, WindowStyle.NORMAL_WINDOW);
		}

		/// <summary>
		/// Arguments, description and icon are set only when non-empty, and runStyle's integer
		/// value goes into WindowStyle. A COMException shows an error and returns false; other
		/// exceptions propagate. Save writes the shortcut file to shortcutPath.
		/// </summary>
		internal static Boolean CreateShortcut(String targetPath,
			String arguments, String shortcutPath,
			String description, String iconPath, WindowStyle runStyle)
		{
			IWshShell shell = null;
			IWshShortcut shortcut = null;

			try
			{
				shell = new WshShellClass();
				shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);

				shortcut.TargetPath = targetPath;

				if (!String.IsNullOrEmpty(arguments))
				{
					shortcut.Arguments = arguments;
				}

				if (!String.IsNullOrEmpty(description))
				{
					shortcut.Description = description;
				}

				if (!String.IsNullOrEmpty(iconPath))
				{
					shortcut.IconLocation = iconPath;
				}

				shortcut.WindowStyle = (Int32)runStyle;

				shortcut.Save();
				return true;
			}
			catch (COMException)
			{
				MessageUtilities.ShowError(Resources.MSG_CreateShortcutFailed);
				return false;
			}
			finally
			{
				// The COM objects are released in the finally block, so they are released on both
				// success and failure. Objects of a library that is not COM have nothing to release.
				if (shortcut != null && Marshal.IsComObject(shortcut))
				{
					Marshal.ReleaseComObject(shortcut);
				}

				if (shell != null && Marshal.IsComObject(shell))
				{
					Marshal.ReleaseComObject(shell);
				}
			}
		}

		/// <summary>
		/// The match ignores case and accepts either the bare name or the current domain name plus
		/// a backslash and the name. For example, with domain PC1, both "user1" and "pc1\User1"
		/// match a collected "User1".
		/// </summary>
		internal static Boolean ExistsUserAccount(String userName)
		{
			// カーソル
			if (userNameThread.IsAlive)
			{
				// Waits for the collector to finish so the list is complete, showing the wait
				// cursor meanwhile.
				Application.UseWaitCursor = true;
				Cursor.Current = Cursors.WaitCursor;
				userNameThread.Join();
				Application.UseWaitCursor = false;
			}

			foreach (String name in userNameList)
			{
				if (userName.Equals(name, StringComparison.OrdinalIgnoreCase)
					|| userName.Equals(Environment.UserDomainName + "\\" + name, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}

			return false;
		}

		internal static void StartUserNameThread()
		{
			if (OSFlag.Win9x)
			{
				// Forces the setting off on Win9x, so no thread starts there.
				Settings.Default.UseUserNameThread = false;
			}

			// Returns when the setting is off or a thread already exists, so at most one collector
			// thread is ever created.
			if (!Settings.Default.UseUserNameThread || userNameThread != null)
			{
				return;
			}

			userNameThread = new Thread(new ThreadStart(CollectUserName));
			userNameThread.Start();
		}

		internal static void AbortUserNameThread()
		{
			if (userNameThread != null && userNameThread.IsAlive)
			{
				// The abort raises ThreadAbortException inside CollectUserName, which catches it
				// and stops quietly.
				userNameThread.Abort();
			}
		}

		private static void CollectUserName()
		{
			try
			{
				// The list is created at thread start. Readers see it complete only after Join in
				// ExistsUserAccount.
				userNameList = new List<String>();

				using (var root = new System.DirectoryServices.DirectoryEntry(
					"WinNT://" + Environment.MachineName))
				{
					_CollectUserName(root);
				}
			}
			catch (ThreadAbortException)
			{
			}
			catch (Exception ex)
			{
				MessageUtilities.ShowError(Resources.MSG_UnknownError, ex);
			}
		}

		/// <summary>
		/// Recurses into Domain and Computer entries and adds each User name once; every other
		/// schema class is skipped. Each child entry is disposed after it is visited.
		/// </summary>
		private static void _CollectUserName(System.DirectoryServices.DirectoryEntry entry)
		{
			foreach (System.DirectoryServices.DirectoryEntry child in entry.Children)
			{
				switch (child.SchemaClassName)
				{
					case "Domain":
					case "Computer":
						_CollectUserName(child);
						break;

					case "User":
						if (!userNameList.Contains(child.Name))
						{
							userNameList.Add(child.Name);
						}
						break;
				}
				child.Dispose();
			}
		}
	}
}
