namespace WinAccel.Utilities
{
    /// <summary>
    /// Win32 constants.
    /// </summary>
    internal static class NativeConstants
    {
        /// <summary>
        /// ShowWindow commands of winuser.h.
        /// </summary>
        internal static class Windows
        {
            internal const int SW_SHOWNORMAL = 1;
            internal const int SW_SHOWMAXIMIZED = 3;
            internal const int SW_SHOWMINNOACTIVE = 7;
        }
    }
}
