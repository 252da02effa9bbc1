/*
 * Windows releases the program distinguishes between.
 */
namespace WinAccel.Utilities{
	/// <summary>
	/// OSの考え方をまとめたEnum
	/// </summary>
	internal enum OSType{
        /// <summary>
        /// Unknown is the zero default.
        /// </summary>
        Unknown,
		Win95,
		Win98,
		Win98SE,
		WinMe,
		WinNT3_51,
		WinNT4_0,
		Win2000,
		WinXP,
		Win2003,
		WinVista,
		Win2008,
		Win7,
		Win2008R2
	}
}
