/*
 * Window start states mapped to native ShowWindow values, so an int cast yields the value to pass.
 */
using System.Windows.Forms;

namespace WinAccel.Utilities {
	using WIN = NativeConstants.Windows;

	/// <summary>
	/// ウィンドウ起動時の状態
	/// </summary>
	internal enum WindowStyle {
		NORMAL_WINDOW = WIN.SW_SHOWNORMAL,
		MAXIMIZED = WIN.SW_SHOWMAXIMIZED,
		MINIMIZED = WIN.SW_SHOWMINNOACTIVE,
	}
}
