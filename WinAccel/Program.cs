/*
 * Runs the application as a single instance. A named mutex guards the run, and a second launch
 * brings the first instance's window forward instead of starting. Any exception that escapes
 * startup or the main form is shown as an error message.
 */
namespace WinAccel {
	using System;
	using System.Diagnostics;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System.Windows.Forms;
	using WinAccel.Utilities;

	static class Program {
		static Mutex mutex;

		[DllImport("user32.dll")]
		static extern bool IsIconic(IntPtr hWnd);

		[DllImport("user32.dll")]
		static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

		[DllImport("user32.dll")]
		static extern bool SetForegroundWindow(IntPtr hWnd);

		[STAThread]
		static void Main() {
			try {
				_Main();
			}
			catch (Exception e) {
				MessageUtilities.ShowError(Properties.Resources.MSG_UnknownErrorExit, e);
			}
		}

		static void _Main() {
			using (var m = new Mutex(false, Application.ProductName)) {
				mutex = m;

				// With a zero timeout the call returns at once, giving false when another process
				// holds the mutex. The mutex stays held for the whole of Application.Run and is
				// released afterwards.
				if (mutex.WaitOne(TimeSpan.Zero, false)) {
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);

					if (OSVersionUtilities.IsSupported()) {
						Application.Run(new MainForm());
					}
					else {
						MessageUtilities.ShowWarning(Properties.Resources.MSG_NotSupportedError);
					}

					mutex.ReleaseMutex();
				}
				else {
					var p = GetExistingProcess(Process.GetCurrentProcess());

					if (p != null) {
						ActivateExistingProcess(p.MainWindowHandle);
					}
				}
			}
		}

		static Process GetExistingProcess(Process current) {
			// Returns the first process with the same name but another Id, or null if there is
			// none.
			foreach (var p in Process.GetProcessesByName(current.ProcessName)) {
				if (p.Id != current.Id) {
					return p;
				}
			}

			return null;
		}

		static void ActivateExistingProcess(IntPtr hWnd) {
			if (IsIconic(hWnd)) {
				ShowWindowAsync(hWnd, 9);  // SW_RESTORE
			}
			SetForegroundWindow(hWnd);
		}
	}
}
