/*
 * Creates a system restore point, opens the system protection settings and launches the restore
 * program, choosing the mechanism by the detected Windows version. On Windows Me it calls
 * SRSetRestorePoint in sfc.dll, and reaches the settings through key presses sent to Control Panel
 * dialogs. XP, Vista and 7 use the WMI SystemRestore class and their own settings pages. Other
 * versions get FAILED, no window, or false.
 */
namespace WinAccel.Utilities {
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Management;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using WinAccel.Properties;

	static class SystemRestoreUtilities {
		// sfc.dll
		[DllImport("sfc.dll")]
		static extern bool SRSetRestorePoint([In] ref RESTOREPOINTINFO restorePtInfo, out STATEMGRSTATUS sMgrStatus);

		/// <summary>
		/// Sequential layout matches the native structure. The description is marshalled inline as
		/// a fixed 64-character buffer, so longer text is cut off.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		struct RESTOREPOINTINFO {
			public uint dwEventType;
			public uint dwRestorePtType;
			public long llSequenceNumber;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
			public string szDescription;
		}

		[StructLayout(LayoutKind.Sequential)]
		struct STATEMGRSTATUS {
			public uint nStatus;
			public long llSequenceNumber;
		}

		// user32.dll
		[DllImport("USER32.DLL")]
		static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("USER32.DLL")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		/// <summary>
		/// Covers the same four versions that the methods below handle.
		/// </summary>
		internal static readonly bool HAS_SYSTEM_RESTORE = OSFlag.WinMe || OSFlag.WinXP || OSFlag.WinVista || OSFlag.Win7;

		internal static RestorePointStatus CreateRestorePoint() {
			switch (OSVersionUtilities.CURRENT_OS) {
				case OSType.WinMe: {
					var restorePtInfo = new RESTOREPOINTINFO();
					restorePtInfo.dwEventType = 100;
					restorePtInfo.dwRestorePtType = 12;
					restorePtInfo.llSequenceNumber = 0;
					restorePtInfo.szDescription = Resources.TXT_RestorePointDescription;
					STATEMGRSTATUS MgrStatus;

					// The first call passes event type 100 with sequence 0. On success, the second
					// call passes 101 with the sequence number the first call returned.
					if (SRSetRestorePoint(ref restorePtInfo, out MgrStatus)) {
						restorePtInfo.dwEventType = 101;
						restorePtInfo.llSequenceNumber = MgrStatus.llSequenceNumber;

						if (SRSetRestorePoint(ref restorePtInfo, out MgrStatus)) {
							return RestorePointStatus.CREATED;
						}
					}

					// Reached when either call fails. The status from the last call decides the
					// result: 0 is still counted as CREATED and 1058 as DISABLED.
					switch (MgrStatus.nStatus) {
						case 0:
							return RestorePointStatus.CREATED;
						case 1058:
							return RestorePointStatus.DISABLED;
						default:
							return RestorePointStatus.FAILED;
					}
				}

				case OSType.WinXP:
				case OSType.WinVista:
				case OSType.Win7:
					using (var managementClass = new ManagementClass(@"root\default:SystemRestore"))
					using (var args = managementClass.GetMethodParameters("CreateRestorePoint")) {
					args["Description"] = Resources.TXT_RestorePointDescription;
					args["RestorePointType"] = 12;
					args["EventType"] = 100;

					ManagementBaseObject result = null;

					// A ManagementException counts as FAILED and a COMException as DISABLED.
					// Otherwise ReturnValue 0 is CREATED, 1058 is DISABLED and any other value is
					// FAILED.
					try {
						result = managementClass.InvokeMethod("CreateRestorePoint", args, null);
					}
					catch (ManagementException) {
						return RestorePointStatus.FAILED;
					}
					catch (System.Runtime.InteropServices.COMException) {
						return RestorePointStatus.DISABLED;
					}

					uint returnValue = (uint)result.GetPropertyValue("ReturnValue");
					result.Dispose();

					switch (returnValue) {
						case 0:
							return RestorePointStatus.CREATED;
						case 1058:
							return RestorePointStatus.DISABLED;
						default:
							return RestorePointStatus.FAILED;
					}
				}

				default:
					return RestorePointStatus.FAILED;
			}
		}

		internal static void ShowSystemProperty() {
			switch (OSVersionUtilities.CURRENT_OS) {
				case OSType.WinMe:
					var process = Process.Start("control.exe", "sysdm.cpl,,3");
					process.WaitForInputIdle();

					// After Control Panel goes idle, this polls with no limit for the localized
					// System Properties dialog, class #32770, and then sends Alt+F to it.
					IntPtr hWnd;

					while ((hWnd = FindWindow("#32770", Resources.TXT_SystemProperties)) == IntPtr.Zero) ;

					SetForegroundWindow(hWnd);
					SendKeys.SendWait("%F");

					while ((hWnd = FindWindow("#32770", Resources.TXT_FileSystemProperties)) == IntPtr.Zero) ;

					// The second dialog is found the same way, and then Shift+Tab and End are sent
					// to it.
					SetForegroundWindow(hWnd);
					SendKeys.SendWait("+{TAB}");
					SendKeys.SendWait("{END}");
					break;

				case OSType.WinXP:
					Process.Start("control.exe", "sysdm.cpl,,4");
					break;

				case OSType.WinVista:
				case OSType.Win7:
					Process.Start("SystemPropertiesProtection.exe");
					break;
			}
		}

		internal static bool RunSystemRestore() {
			string filePath;

			switch (OSVersionUtilities.CURRENT_OS) {
				case OSType.WinMe:
				case OSType.WinXP:
					filePath = Environment.SystemDirectory + @"\restore\rstrui.exe";
					break;

				case OSType.WinVista:
				case OSType.Win7:
					filePath = Environment.SystemDirectory + @"\rstrui.exe";
					break;

				default:
					return false;
			}

			Process process = null;

			// A missing file shows an error, while other Win32 failures are silent. The result is
			// true only if Process.Start returned a process.
			try {
				process = Process.Start(filePath);
			}
			catch (Win32Exception e) when (e.NativeErrorCode == 2) {
				// Process.Start reports a missing file as ERROR_FILE_NOT_FOUND (2).
				MessageUtilities.ShowError(Resources.MSG_NotFoundSystemRestore, filePath, e);
			}
			catch (Win32Exception) {
			}

			return !(process == null);
		}
	}
}
