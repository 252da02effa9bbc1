/*
 * Makes the Gmail client the default mail handler, and undoes that. Turning it on saves a backup
 * and sets the machine default mailer under SOFTWARE\Clients\Mail to "Gmail". It then points the
 * per-user mailto UserChoice ProgId at Gmail.Url.mailto, registers the client and rebuilds
 * HKCR\mailto. Turning it off runs Load on the DEFAULT backup, which restores both values and
 * registers or unregisters the client to match.
 */
using System;

using Microsoft.Win32;

using WinAccel.Utilities;

namespace WinAccel.Categories.Misc
{
	class GmailForDefaultMailer : IOperation
	{
		private const String EFFECT = "Gmail";

		private const RegistryHive HKCR = RegistryHive.ClassesRoot;
		private const RegistryHive HKCU = RegistryHive.CurrentUser;
		private const RegistryHive HKLM = RegistryHive.LocalMachine;

		private const String KEY_MAIL = @"SOFTWARE\Clients\Mail";
		private const String KEY_USER_CHOICE =
			@"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\MAILTO\UserChoice";

		private const String PROG_ID = "Progid";
		private const String KEY_GMAIL_PROG_ID = "Gmail.Url.mailto";

		private const String KEY_MAILTO = "mailto";

		#region IOperation メンバ

		public Boolean Enabled
		{
			get { return OSFlag.Win; }
		}

		public Boolean Effect
		{
			get
			{
				// On Vista and later, a UserChoice ProgId of Gmail.Url.mailto counts only if that
				// ProgId key also exists in HKCR.
				if (OSFlag.WinVista || OSFlag.Win2008 || OSFlag.Win7 || OSFlag.Win2008R2)
				{
					// for Vista
					String value = RegistryUtilities.GetValue(HKCU, KEY_USER_CHOICE, PROG_ID) as String;
					if (KEY_GMAIL_PROG_ID == value && RegistryUtilities.ExistsKey(HKCR, KEY_GMAIL_PROG_ID))
					{
						return true;
					}
				}

				// Fallback for every OS: the mailto open command must contain the Gmail handler
				// executable name, and the machine default mailer must be "Gmail".
				String command = InternetUtilities.GetShellOpenCommand(KEY_MAILTO);
				if (!String.IsNullOrEmpty(command) && command.Contains(GmailUtilities.GMAIL_HANDLER_EXE)
					&& RegistryUtilities.EqualsDefaultValue(HKLM, KEY_MAIL, EFFECT))
				{
					return true;
				}

				return false;
			}
		}

		public Boolean Execute(Boolean effect)
		{
			if (effect)
			{
				Save(Backup.DEFAULT);

				RegistryUtilities.SetDefaultValue(HKLM, KEY_MAIL, EFFECT);

				// The per-user default mailer gets the mailer read by the two-argument
				// LoadDefaultValue. If that is empty or is "Gmail" itself,
				// AVAILABLE_DEFAULT_MAILER is used instead.
				if (GmailUtilities.IsGmailOnStartMenuImplicity())
				{
					String oldMailer = BackupUtilities.LoadDefaultValue(HKLM, KEY_MAIL) as String;
					if (String.IsNullOrEmpty(oldMailer) || oldMailer == EFFECT)
					{
						oldMailer = InternetUtilities.AVAILABLE_DEFAULT_MAILER;
					}

					RegistryUtilities.SetDefaultValue(HKCU, KEY_MAIL, oldMailer);
				}

				// Written on every OS, not only on Vista and later.
				RegistryUtilities.SetValue(HKCU, KEY_USER_CHOICE, PROG_ID, KEY_GMAIL_PROG_ID);

				GmailUtilities.RegisterGmailClient();
				UpdateMailtoProtocol(EFFECT);
			}
			else
			{
				Load(Backup.DEFAULT);
			}

			return true;
		}

		public Boolean Save(Backup backup)
		{
			BackupUtilities.SaveDefaultValue(backup, HKLM, KEY_MAIL);
			BackupUtilities.SaveValue(backup, HKCU, KEY_USER_CHOICE, PROG_ID);

			return true;
		}

		public Boolean Load(Backup backup)
		{
			String oldDefaultMailer = BackupUtilities.LoadDefaultValue(backup, HKLM, KEY_MAIL,
				InternetUtilities.INITIAL_DEFAULT_MAILER) as String;

			RegistryUtilities.SetDefaultValue(HKLM, KEY_MAIL, oldDefaultMailer);

			String oldAssociatedMailer = BackupUtilities.LoadValue(backup, HKCU, KEY_USER_CHOICE, PROG_ID) as String;
			RegistryUtilities.SetValue(HKCU, KEY_USER_CHOICE, PROG_ID, oldAssociatedMailer);

			// Registration follows the restored machine default: the client stays registered only
			// if "Gmail" was the saved value.
			if (EFFECT == oldDefaultMailer)
			{
				GmailUtilities.RegisterGmailClient();
			}
			else
			{
				GmailUtilities.UnregisterGmailClient();
			}

			UpdateMailtoProtocol(oldDefaultMailer);

			return true;
		}

		private static void UpdateMailtoProtocol(String mailer)
		{
			// Deletes HKCR\mailto first so nothing from the previous handler remains. With a null
			// mailer, only an empty "URL Protocol" value is recreated. Otherwise the key built
			// from KEY_MAIL, the mailer, "Protocols" and "mailto" is copied in; for "Gmail" that
			// is the Gmail Protocols\mailto subkey.
			RegistryUtilities.DeleteKey(HKCR, KEY_MAILTO);

			if (mailer == null)
			{
				RegistryUtilities.SetValue(HKCR, KEY_MAILTO, "URL Protocol", String.Empty);
			}
			else
			{
				RegistryUtilities.CopyKeyTo(
					HKLM, CommonUtilities.JoinKey(new String[] { KEY_MAIL, mailer, "Protocols", KEY_MAILTO }),
					HKCR, KEY_MAILTO);
			}
		}

		#endregion
	}
}
