/*
 * Detects the running Windows edition once, in the static constructor, and exposes it as
 * CURRENT_OS. GetOSType maps the platform plus major and minor versions from Environment.OSVersion
 * to an OSType. For NT 5.2 and 6.x it calls IsWorkstation, which reads the product type from
 * GetVersionEx to tell client editions from server editions. Versions newer than 6.1 are treated
 * as Windows 7 or Server 2008 R2.
 */
using System;
using System.Runtime.InteropServices;

namespace WinAccel.Utilities
{
	internal static class OSVersionUtilities
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Auto)]
		private static extern Boolean GetVersionEx(ref OSVERSIONINFOEX osVersionInfo);

		// Specified in the wProductType of OSVERSIONINFOEX.
		private const Byte VER_NT_WORKSTATION = 1;
		private const Byte VER_NT_DOMAIN_CONTROLLER = 2;
		private const Byte VER_NT_SERVER = 3;

		internal static readonly OSType CURRENT_OS;

		static OSVersionUtilities()
		{
			CURRENT_OS = GetOSType();
		}

		private static OSType GetOSType()
		{
			switch (Environment.OSVersion.Platform)
			{
				case PlatformID.Win32Windows:
					switch (Environment.OSVersion.Version.Minor)
					{
						case 0:
							return OSType.Win95;

						case 10:
							// Version 4.10 with a blank service pack string is 98; any non-blank
							// string makes it 98 SE.
							if (String.Empty == Environment.OSVersion.ServicePack.Trim())
							{
								return OSType.Win98;
							}
							else
							{
								return OSType.Win98SE;
							}

						case 90:
							return OSType.WinMe;
					}
					// Any other Win32Windows minor version falls through to Unknown.
					break;

				case PlatformID.Win32NT:
					switch (Environment.OSVersion.Version.Major)
					{
						case 3:
							return OSType.WinNT3_51;

						case 4:
							return OSType.WinNT4_0;

						case 5:
							switch (Environment.OSVersion.Version.Minor)
							{
								case 0:
									return OSType.Win2000;

								case 1:
									return OSType.WinXP;

								// 5.2 is shared by a workstation edition, reported as XP, and by
								// Server 2003.
								case 2:
									if (IsWorkstation())
									{
										return OSType.WinXP;
									}
									else
									{
										return OSType.Win2003;
									}
							}
							// NT 5.x minor versions above 2 end as Unknown.
							break;

						case 6:
							switch (Environment.OSVersion.Version.Minor)
							{
								case 0:
									if (IsWorkstation())
									{
										return OSType.WinVista;
									}
									else
									{
										return OSType.Win2008;
									}

								case 1:
									if (IsWorkstation())
									{
										return OSType.Win7;
									}
									else
									{
										return OSType.Win2008R2;
									}

								// Any 6.x minor version above 1 is mapped like 6.1.
								default:
									if (IsWorkstation())
									{
										return OSType.Win7;
									}
									else
									{
										return OSType.Win2008R2;
									}
							}

						// Any NT major version above 6 (and below 3) is mapped to Win7 or
						// Win2008R2 by product type.
						default:
							if (IsWorkstation())
							{
								return OSType.Win7;
							}
							else
							{
								return OSType.Win2008R2;
							}
					}
					break;
			}

			return OSType.Unknown;
		}

		private static Boolean IsWorkstation()
		{
			OSVERSIONINFOEX osVersionInfo = new OSVERSIONINFOEX();
			osVersionInfo.dwOSVersionInfoSize = Marshal.SizeOf(typeof(OSVERSIONINFOEX));
			// dwOSVersionInfoSize must be set before the call so the API fills the extended
			// structure. If the call fails, the system is taken to be a workstation.
			if (!GetVersionEx(ref osVersionInfo))
			{
				return true;
			}

			// Domain controllers, servers and any unrecognised product type all count as
			// non-workstation.
			switch (osVersionInfo.wProductType)
			{
				case VER_NT_WORKSTATION:
					return true;

				case VER_NT_DOMAIN_CONTROLLER:
				case VER_NT_SERVER:
				default:
					return false;
			}
		}

		/// <summary>
		/// Support depends only on the DotNet2_0 flag.
		/// </summary>
		internal static Boolean IsSupported()
		{
			return OSFlag.DotNet2_0;
		}

		/// <summary>
		/// Mirrors the Win32 OSVERSIONINFOEX layout field by field. CharSet.Auto matches the
		/// GetVersionEx import, so szCSDVersion is marshalled as a 128-character inline buffer.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
		private struct OSVERSIONINFOEX
		{
			public Int32 dwOSVersionInfoSize;
			public Int32 dwMajorVersion;
			public Int32 dwMinorVersion;
			public Int32 dwBuildNumber;
			public Int32 dwPlatformId;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public String szCSDVersion;

			public Int16 wServicePackMajor;
			public Int16 wServicePackMinor;
			public Int16 wSuiteMask;
			public Byte wProductType;
			public Byte wReserved;
		}
	}
}
