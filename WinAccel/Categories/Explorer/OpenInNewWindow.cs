namespace WinAccel.Categories.Explorer {
	using global::System.CodeDom.Compiler;
	using global::System.ComponentModel;
	using global::System.Diagnostics;
	using global::System.Globalization;
	using global::System.Resources;
	using Microsoft.Win32;
	using WinAccel.Utilities;

	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[DebuggerNonUserCode]
	class OpenInNewWindow : IOperation {
		const string EFFECT = @"Explorer.exe /n,/idlist,%I,%L";
		const string HKCR_KEY_NAME = @"Folder\shell\opennewwindow";
		const string HKCR_KEY_COMMAND = @"Folder\shell\opennewwindow\command";

		static ResourceManager resourceMan;
		static CultureInfo resourceCulture;

		static readonly RegistryHive ROOT;
		static readonly string KEY_NAME;
		static readonly string KEY_COMMAND;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					resourceMan = new ResourceManager("WinAccel.Categories.Explorer.OpenInNewWindow", typeof(OpenInNewWindow).Assembly);
				}

				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture {
			get { return resourceCulture; }
			set { resourceCulture = value; }
		}

		internal static string TXT_LABEL {
			get { return ResourceManager.GetString("TXT_LABEL", resourceCulture); }
		}

		static OpenInNewWindow() {
			switch (OSVersionUtilities.CURRENT_OS) {
				case OSType.Win98:
				case OSType.Win98SE:
				case OSType.WinMe:
					ROOT = RegistryHive.ClassesRoot;
					KEY_NAME = HKCR_KEY_NAME;
					KEY_COMMAND = HKCR_KEY_COMMAND;
					break;

				case OSType.Win2000:
				case OSType.WinXP:
				case OSType.Win2003:
				case OSType.WinVista:
				case OSType.Win2008:
					ROOT = RegistryHive.CurrentUser;
					KEY_NAME = @"Software\Classes\" + HKCR_KEY_NAME;
					KEY_COMMAND = @"Software\Classes\" + HKCR_KEY_COMMAND;
					break;

				case OSType.WinNT3_51:
				case OSType.WinNT4_0:
				default:
					break;
			}
		}

		public bool Enabled {
			get { return OSFlag.Win98 || OSFlag.Win98SE || OSFlag.WinMe || OSFlag.Win2000 || OSFlag.WinXP || OSFlag.Win2003 || OSFlag.WinVista || OSFlag.Win2008; }
		}

		public bool Effect {
			get { return RegistryUtilities.EqualsDefaultValue(RegistryHive.ClassesRoot, HKCR_KEY_COMMAND, EFFECT); }
		}

		public bool Execute(bool effect) {
			if (effect) {
				RegistryUtilities.SetDefaultValue(ROOT, KEY_NAME, TXT_LABEL);
				RegistryUtilities.SetDefaultValue(ROOT, KEY_COMMAND, EFFECT);
			}
			else {
				RegistryUtilities.DeleteKey(ROOT, KEY_NAME);
			}

			return true;
		}

		public bool Save(Backup backup) {
			BackupUtilities.SaveDefaultValue(backup, ROOT, KEY_NAME);
			BackupUtilities.SaveDefaultValue(backup, ROOT, KEY_COMMAND);
			return true;
		}

		public bool Load(Backup backup) {
			var value = BackupUtilities.LoadDefaultValue(backup, ROOT, KEY_NAME) as string;

			if (string.IsNullOrEmpty(value)) {
				RegistryUtilities.DeleteKey(ROOT, KEY_NAME);
			}
			else {
				RegistryUtilities.SetDefaultValue(ROOT, KEY_NAME, value);

				value = BackupUtilities.LoadDefaultValue(backup, ROOT, KEY_COMMAND) as string;
				RegistryUtilities.SetDefaultValue(ROOT, KEY_COMMAND, value);
			}

			return true;
		}
	}
}
