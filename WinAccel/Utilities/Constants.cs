/*
 * Builds the program's folder paths when the class is first used. Categories, Libraries and
 * Backups are resolved beside the executable through Application.StartupPath. A second Backups
 * path is built under the user's local application data folder.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WinAccel.Utilities
{
	internal static class Constants
	{
		private const String CATEGORIES_DIR = "Categories";
		private const String LIBRARIES_DIR = "Libraries";
		private const String BACKUPS_DIR = "Backups";

		internal static readonly String CATEGORIES_PATH
			= Path.Combine(Application.StartupPath, CATEGORIES_DIR);
		internal static readonly String LIBRARIES_PATH
			= Path.Combine(Application.StartupPath, LIBRARIES_DIR);
		internal static readonly String BACKUPS_PATH
			= Path.Combine(Application.StartupPath, BACKUPS_DIR);

		/// <summary>
		/// Nests the company name, then the product name, then Backups under LocalApplicationData.
		/// </summary>
		internal static readonly String ALT_BACKUPS_PATH = CommonUtilities.JoinPath(
			Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
				Application.CompanyName, Application.ProductName, BACKUPS_DIR);
	}
}
