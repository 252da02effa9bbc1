using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Resources;

using WinAccel.Properties;
using WinAccel.Utilities;

namespace WinAccel.Categories.Explorer
{
	#region SendToSendTo
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	internal class SendToSendTo : IOperation
	{
		private static ResourceManager resourceMan;
		private static CultureInfo resourceCulture;
		
		private static readonly string SHORTCUT_PATH = Path.Combine(
		   Environment.GetFolderPath(Environment.SpecialFolder.SendTo), SendTo + ".lnk");
		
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
				   Environment.GetFolderPath(Environment.SpecialFolder.SendTo), SHORTCUT_PATH);
			}
			
			try
			{
				File.Delete(SHORTCUT_PATH);
				return true;
			}
			catch (IOException)
			{
				MessageUtilities.ShowError(string.Format(Resources.MSG_FileDeleteInUseError, SHORTCUT_PATH));
			}
			catch (UnauthorizedAccessException)
			{
				MessageUtilities.ShowError(string.Format(Resources.MSG_FileDeletePermissionError, SHORTCUT_PATH));
			}
            
            return false;
		}
		
		public bool Save(Backup backup)
		{
			return true;
		}
		
		public bool Load(Backup backup)
		{
			bool? effect = backup.ReadValue(this.GetType().FullName) as bool?;
			return Execute((effect != null) && (bool)effect);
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
					   "WinAccel.Categories.Explorer.SendToSendTo", typeof(SendToSendTo).Assembly);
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
		
		internal static string SendTo
		{
			get
			{
				return ResourceManager.GetString("SendTo", resourceCulture);
			}
		}
		
		#endregion
	}

	#endregion
}
