using System.Management;

namespace WinAccel.Utilities
{
	/// <summary>
	/// 表示相关操作系统版本的标志。
	/// </summary>
	internal static class OSFlag
	{
        /// <summary>
        /// 表示操作系统是否为 Windows。
        /// </summary>
        internal static readonly bool Win;

        /// <summary>
		/// 表示操作系统是否为 Windows 9x，包括 Windows 95、Windows 98 和 Windows Me。
		/// </summary>
		internal static readonly bool Win9x;
		
		/// <summary>
		/// 表示操作系统是否为 Windows NT。
		/// </summary>
		internal static readonly bool WinNT;
		
		/// <summary>
		/// 表示操作系统是否支持 Microsoft .NET Framework 2.0 或以上版本。
		/// </summary>
		internal static readonly bool DotNet2_0;
		
		#region 以下成员表示具体的操作系统版本

		/// <summary>
		/// 表示操作系统是否为 Windows 95。
		/// </summary>
		internal static readonly bool Win95;
		
		/// <summary>
		/// 表示操作系统是否为 Windows 98。
		/// </summary>
		internal static readonly bool Win98;
		
		/// <summary>
		/// 表示操作系统是否为 Windows 98 Second Edition。
		/// </summary>
		internal static readonly bool Win98SE;
		
		/// <summary>
		/// 表示操作系统是否为 Windows Me。
		/// </summary>
		internal static readonly bool WinMe;
		
		/// <summary>
		/// 表示操作系统是否为 Windows NT 3.51。
		/// </summary>
		internal static readonly bool WinNT3_51;

		/// <summary>
		/// 表示操作系统是否为 Windows NT 4.0。
		/// </summary>
		internal static readonly bool WinNT4_0;

		/// <summary>
		/// 表示操作系统是否为 Windows 2000。
		/// </summary>
		internal static readonly bool Win2000;

		/// <summary>
		/// 表示操作系统是否为 Windows XP。
		/// </summary>
		internal static readonly bool WinXP;

		/// <summary>
		/// 表示操作系统是否为 Windows Server 2003。
		/// </summary>
		internal static readonly bool Win2003;

		/// <summary>
        /// 表示操作系统是否为 Windows Vista。
        /// </summary>
        internal static readonly bool WinVista;

        /// <summary>
        /// 表示操作系统是否为 Windows Server 2008。
        /// </summary>
        internal static readonly bool Win2008;

        /// <summary>
        /// 表示操作系统是否为 Windows 7。
        /// </summary>
        internal static readonly bool Win7;

        /// <summary>
        /// 表示操作系统是否为 Windows Server 2008 R2。
        /// </summary>
        internal static readonly bool Win2008R2;

		#endregion

		#region 构造函数

		/// <summary>
		/// 根据当前操作系统初始化各标志。
		/// </summary>
		static OSFlag()
		{
            // At most one specific flag is set. On an unlisted OS every flag stays false, so Win
            // is false and operations gated on it are disabled.
            switch (OSVersionUtilities.CURRENT_OS)
            {
                case OSType.Win95: Win95 = true; break;
                case OSType.Win98: Win98 = true; break;
                case OSType.Win98SE: Win98SE = true; break;
                case OSType.WinMe: WinMe = true; break;
                case OSType.WinNT3_51: WinNT3_51 = true; break;
                case OSType.WinNT4_0: WinNT4_0 = true; break;
                case OSType.Win2000: Win2000 = true; break;
                case OSType.WinXP: WinXP = true; break;
                case OSType.Win2003: Win2003 = true; break;
                case OSType.WinVista: WinVista = true; break;
                case OSType.Win2008: Win2008 = true; break;
                case OSType.Win7: Win7 = true; break;
                case OSType.Win2008R2: Win2008R2 = true; break;
            }

            // The group flags must come after the switch, because they are built from the specific
            // flags.
            Win9x = Win95 || Win98 || Win98SE || WinMe;
            WinNT = WinNT3_51 || WinNT4_0 || Win2000 || WinXP
                    || Win2003 || WinVista || Win2008 || Win7 || Win2008R2;
            Win = Win9x || WinNT;
            // Windows 95, NT 3.51 and NT 4.0 are excluded from DotNet2_0, even though they count
            // as Windows.
            DotNet2_0 = Win98 || Win98SE || WinMe || Win2000 || WinXP
                    || Win2003 || WinVista || Win2008 || Win7 || Win2008R2;
		}

        #endregion
	}
}
