using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Resources;

using WinAccel.Properties;
using WinAccel.Utilities;

namespace WinAccel.Categories.BootShutdown
{
	#region ShutdownByShortcut
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	internal class ShutdownByShortcut : IOperation
	{
		private static readonly string SHUTDOWN_COMMAND;
		private static readonly string SHUTDOWN_COMMAND_ARGS;
		private static readonly string SHORTCUT_PATH;
		private static readonly string SHORTCUT_DESC;
		private static readonly string ICON_PATH;
		
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		
		static ShutdownByShortcut()
		{
            switch (OSVersionUtilities.CURRENT_OS)
            {
                case OSType.Win98:
                case OSType.Win98SE:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME_9X + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION_98;
                    SHUTDOWN_COMMAND = "rundll32.exe";
                    SHUTDOWN_COMMAND_ARGS = "shell32.dll,SHExitWindowsEx 1";
                    ICON_PATH = @"%SystemRoot%\System\SHELL32.dll,27";
                    return;
                }
                
                case OSType.WinMe:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME_9X + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION_ME;
                    SHUTDOWN_COMMAND = "rundll32.exe";
                    SHUTDOWN_COMMAND_ARGS = "shell32.dll,SHExitWindowsEx 1";
                    ICON_PATH = @"%SystemRoot%\SYSTEM\SHELL32.dll,27";
                    return;
                }
                
                case OSType.Win2000:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION_2000_2003;
                    SHUTDOWN_COMMAND = "shutdown.exe";
                    SHUTDOWN_COMMAND_ARGS = "/l /t:0 /y /c";
                    ICON_PATH = @"%SystemRoot%\system32\SHELL32.dll,27";
                    return;
                }
                    
                case OSType.WinXP:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME_XP + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION_XP;
                    SHUTDOWN_COMMAND = "shutdown.exe";
                    SHUTDOWN_COMMAND_ARGS = "-s -t 0 -f -d :0:0";
                    ICON_PATH = @"%SystemRoot%\system32\shell32.dll,27";
                    return;
                }
                    
                case OSType.Win2003:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION_2000_2003;
                    SHUTDOWN_COMMAND = "shutdown.exe";
                    SHUTDOWN_COMMAND_ARGS = "/p /f /d 0:0";
                    ICON_PATH = @"%SystemRoot%\system32\shell32.dll,27";
                    return;
                }
                        
                case OSType.WinVista:
                case OSType.Win2008:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION_VISTA;
                    SHUTDOWN_COMMAND = "shutdown.exe";
                    SHUTDOWN_COMMAND_ARGS = "/p /f /d 0:0";
                    ICON_PATH = Path.Combine(Constants.LIBRARIES_PATH, "Shutdown.ico");
                    return;
                }
                    
                case OSType.Win7:
                case OSType.Win2008R2:
                {
                    SHORTCUT_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), FILENAME + ".lnk");
                    SHORTCUT_DESC = DESCRIPTION;
                    SHUTDOWN_COMMAND = "shutdown.exe";
                    SHUTDOWN_COMMAND_ARGS = "/p /f /d 0:0";
                    ICON_PATH = @"%SystemRoot%\System32\powrprof.dll,1";
                    return;
                }
            }
		}
		
        #region IOperation members
		
		public bool Enabled
        {
            get
            {
                return OSFlag.Win;
            }
        }
        
        public bool Effect
        {
            get
            {
                return File.Exists(SHORTCUT_PATH);
            }
        }
		
		public bool Execute(bool effect)
		{
			if (effect)
			{
				return OSUtilities.CreateShortcut(
				   SHUTDOWN_COMMAND, SHUTDOWN_COMMAND_ARGS, SHORTCUT_PATH,
				   SHORTCUT_DESC, ICON_PATH, WindowStyle.MINIMIZED);
			}
			
            try
            {
                File.Delete(SHORTCUT_PATH);
                return true;
            }
            catch (IOException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_FileDeleteInUseError, SHORTCUT_PATH));
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                MessageUtilities.ShowError(string.Format(Resources.MSG_FileDeletePermissionError, SHORTCUT_PATH));
                return false;
            }
		}
		
		public bool Save(Backup backup)
		{
			return true;
		}
		
		public bool Load(Backup backup)
		{
			bool? effect = backup.ReadValue(this.GetType().FullName) as bool?;
			return Execute(effect != null && (bool)effect);
		}

        #endregion
		
		#region resources
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (object.ReferenceEquals(resourceMan, null))
				{
					resourceMan = new ResourceManager(
					   "WinAccel.Categories.BootShutdown.ShutdownByShortcut", typeof(ShutdownByShortcut).Assembly);
				}
				return resourceMan;
			}
		}
		
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}
		
		internal static string DESCRIPTION
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION", resourceCulture);
			}
		}
		
		internal static string DESCRIPTION_2000_2003
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_2000_2003", resourceCulture);
			}
		}
		
		internal static string DESCRIPTION_98
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_98", resourceCulture);
			}
		}
		
		internal static string DESCRIPTION_ME
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_ME", resourceCulture);
			}
		}
		
		internal static string DESCRIPTION_VISTA
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_VISTA", resourceCulture);
			}
		}
		
		internal static string DESCRIPTION_XP
		{
			get
			{
				return ResourceManager.GetString("DESCRIPTION_XP", resourceCulture);
			}
		}
		
		internal static string FILENAME
		{
			get
			{
				return ResourceManager.GetString("FILENAME", resourceCulture);
			}
		}
		
		internal static string FILENAME_9X
		{
			get
			{
				return ResourceManager.GetString("FILENAME_9X", resourceCulture);
			}
		}
		
		internal static string FILENAME_XP
		{
			get
			{
				return ResourceManager.GetString("FILENAME_XP", resourceCulture);
			}
		}
		
		#endregion
	}

	#endregion
}
