/*
 * Runs the main window of a settings tool: it loads categories of items, shows one button per
 * category, lists the chosen category's items in a checked list, and shows the selected item's
 * description in a browser pane. The constructor resets or upgrades persisted settings, builds the
 * designer controls, then InitializeComponent2 applies saved layout. Load builds the buttons and
 * the unchecked/all counters that the check handler and restore dialog keep current. The
 * accelerate button confirms the change, can create a restore point on the background worker, and
 * then ConfigureSettings backs up the items and configures those whose check state changed. Window
 * location, splitter and scroll state are saved to Settings.Default on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using System.Drawing;
using System.Windows.Forms;

using WinAccel.Categories;
using WinAccel.Properties;
using WinAccel.Utilities;

namespace WinAccel
{
	public class MainForm : Form
	{
		private IContainer components;
		
		#region Initialize Components
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Contained components are disposed only on the disposing path; the finalizer path
			// skips them and goes straight to the base class.
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Designer support - do not modify the content of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.checkedListContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
			this.countLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusBar = new System.Windows.Forms.StatusStrip();
			this.settingPanel = new System.Windows.Forms.SplitContainer();
			this.checkedList = new System.Windows.Forms.ModifiedCheckedListBox();
			this.browser = new System.Windows.Forms.WebBrowser();
			this.categoryPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.actionPanel = new System.Windows.Forms.Panel();
			this.lineLabel = new System.Windows.Forms.Label();
			this.accelButton = new System.Windows.Forms.Button();
			this.restoreButton = new System.Windows.Forms.Button();
			this.exitButton = new System.Windows.Forms.Button();
			this.bgWorker = new System.ComponentModel.BackgroundWorker();
			this.checkedListContextMenu.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.settingPanel.Panel1.SuspendLayout();
			this.settingPanel.Panel2.SuspendLayout();
			this.settingPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.actionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// checkedListContextMenu
			// 
			this.checkedListContextMenu.Font = Settings.Default.ContextMenu_Font;
			this.checkedListContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.copyMenuItem});
			this.checkedListContextMenu.Name = "checkedListContextMenu";
			resources.ApplyResources(this.checkedListContextMenu, "checkedListContextMenu");
			this.checkedListContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.checkedListContextMenu_Opening);
			// 
			// copyMenuItem
			// 
			resources.ApplyResources(this.copyMenuItem, "copyMenuItem");
			this.copyMenuItem.Image = global::WinAccel.Properties.Resources.IMG_Copy;
			this.copyMenuItem.Name = "copyMenuItem";
			this.copyMenuItem.Click += new System.EventHandler(this.copyMenuItem_Click);
			// 
			// statusLabel
			// 
			this.statusLabel.Name = "statusLabel";
			resources.ApplyResources(this.statusLabel, "statusLabel");
			this.statusLabel.Spring = true;
			// 
			// progressBar
			// 
			this.progressBar.Name = "progressBar";
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Step = 1;
			// 
			// countLabel
			// 
			this.countLabel.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top) 
			| System.Windows.Forms.ToolStripStatusLabelBorderSides.Right) 
			| System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
			this.countLabel.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
			this.countLabel.Name = "countLabel";
			resources.ApplyResources(this.countLabel, "countLabel");
			// 
			// statusBar
			// 
			this.statusBar.BackColor = System.Drawing.SystemColors.MenuBar;
			this.statusBar.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::WinAccel.Properties.Settings.Default, "StatusBar_Font", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.statusBar.Font = Settings.Default.StatusBar_Font;
			this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.statusLabel,
			this.progressBar,
			this.countLabel});
			resources.ApplyResources(this.statusBar, "statusBar");
			this.statusBar.Name = "statusBar";
			// 
			// settingPanel
			// 
			this.settingPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.settingPanel, "settingPanel");
			this.settingPanel.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.settingPanel.Name = "settingPanel";
			// 
			// settingPanel.Panel1
			// 
			this.settingPanel.Panel1.Controls.Add(this.checkedList);
			// 
			// settingPanel.Panel2
			// 
			this.settingPanel.Panel2.Controls.Add(this.browser);
			this.settingPanel.TabStop = false;
			// 
			// checkedList
			// 
			this.checkedList.CheckOnClick = true;
			this.checkedList.ContextMenuStrip = this.checkedListContextMenu;
			resources.ApplyResources(this.checkedList, "checkedList");
			this.checkedList.FormattingEnabled = true;
			this.checkedList.Name = "checkedList";
			this.checkedList.SelectedIndexChanged += new System.EventHandler(this.checkedList_SelectedIndexChanged);
			this.checkedList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedList_ItemCheck);
			// 
			// browser
			// 
			this.browser.AllowWebBrowserDrop = false;
			resources.ApplyResources(this.browser, "browser");
			this.browser.MinimumSize = new System.Drawing.Size(20, 20);
			this.browser.Name = "browser";
			this.browser.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.browser_Navigating);
			this.browser.StatusTextChanged += new System.EventHandler(this.browser_StatusTextChanged);
			// 
			// categoryPanel
			// 
			resources.ApplyResources(this.categoryPanel, "categoryPanel");
			this.categoryPanel.Name = "categoryPanel";
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.actionPanel);
			this.buttonPanel.Controls.Add(this.categoryPanel);
			resources.ApplyResources(this.buttonPanel, "buttonPanel");
			this.buttonPanel.Name = "buttonPanel";
			// 
			// actionPanel
			// 
			resources.ApplyResources(this.actionPanel, "actionPanel");
			this.actionPanel.Controls.Add(this.lineLabel);
			this.actionPanel.Controls.Add(this.accelButton);
			this.actionPanel.Controls.Add(this.restoreButton);
			this.actionPanel.Controls.Add(this.exitButton);
			this.actionPanel.Name = "actionPanel";
			// 
			// lineLabel
			// 
			this.lineLabel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.lineLabel, "lineLabel");
			this.lineLabel.Name = "lineLabel";
			// 
			// accelButton
			// 
			this.accelButton.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::WinAccel.Properties.Settings.Default, "Button_Font", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.accelButton.Font = Settings.Default.Button_Font;
			this.accelButton.Image = global::WinAccel.Properties.Resources.IMG_Accelerate;
			resources.ApplyResources(this.accelButton, "accelButton");
			this.accelButton.Name = "accelButton";
			this.accelButton.Size = Settings.Default.Button_Size;
			this.accelButton.TextImageRelation = Settings.Default.Button_TextImageRelation;
			this.accelButton.UseVisualStyleBackColor = Settings.Default.Button_UseVisualStyleBackColor;
			this.accelButton.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.accelButton.Click += new System.EventHandler(this.accelButton_Click);
			this.accelButton.MouseEnter += new System.EventHandler(this.accelButton_MouseEnter);
			// 
			// restoreButton
			// 
			this.restoreButton.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::WinAccel.Properties.Settings.Default, "Button_Font", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.restoreButton.Font = Settings.Default.Button_Font;
			this.restoreButton.Image = global::WinAccel.Properties.Resources.IMG_SystemRestore;
			resources.ApplyResources(this.restoreButton, "restoreButton");
			this.restoreButton.Name = "restoreButton";
			this.restoreButton.Size = Settings.Default.Button_Size;
			this.restoreButton.TextImageRelation = Settings.Default.Button_TextImageRelation;
			this.restoreButton.UseVisualStyleBackColor = Settings.Default.Button_UseVisualStyleBackColor;
			this.restoreButton.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
			this.restoreButton.MouseEnter += new System.EventHandler(this.restoreButton_MouseEnter);
			// 
			// exitButton
			// 
			this.exitButton.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::WinAccel.Properties.Settings.Default, "Button_Font", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.exitButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exitButton.Font = Settings.Default.Button_Font;
			this.exitButton.Image = global::WinAccel.Properties.Resources.IMG_Exit;
			resources.ApplyResources(this.exitButton, "exitButton");
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = Settings.Default.Button_Size;
			this.exitButton.TextImageRelation = Settings.Default.Button_TextImageRelation;
			this.exitButton.UseVisualStyleBackColor = Settings.Default.Button_UseVisualStyleBackColor;
			this.exitButton.MouseLeave += new System.EventHandler(this.button_MouseLeave);
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			this.exitButton.MouseEnter += new System.EventHandler(this.exitButton_MouseEnter);
			// 
			// bgWorker
			// 
			this.bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgWorker_DoWork);
			this.bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgWorker_RunWorkerCompleted);
			// 
			// MainForm
			// 
			this.AcceptButton = this.accelButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::WinAccel.Properties.Settings.Default.MainForm_BackColor;
			this.CancelButton = this.exitButton;
			this.Controls.Add(this.settingPanel);
			this.Controls.Add(this.buttonPanel);
			this.Controls.Add(this.statusBar);
			this.DataBindings.Add(new System.Windows.Forms.Binding("BackColor", global::WinAccel.Properties.Settings.Default, "MainForm_BackColor", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.DataBindings.Add(new System.Windows.Forms.Binding("Font", global::WinAccel.Properties.Settings.Default, "MainForm_Font", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
			this.Font = Settings.Default.MainForm_Font;
			this.MinimumSize = Settings.Default.MainForm_MinimumSize;
			this.Name = "MainForm";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.Resize += new System.EventHandler(this.MainForm_Resize);
			this.checkedListContextMenu.ResumeLayout(false);
			this.statusBar.ResumeLayout(false);
			this.statusBar.PerformLayout();
			this.settingPanel.Panel1.ResumeLayout(false);
			this.settingPanel.Panel2.ResumeLayout(false);
			this.settingPanel.ResumeLayout(false);
			this.buttonPanel.ResumeLayout(false);
			this.actionPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Initialize Components #2
		/// <summary>
		/// Runs after InitializeComponent because it reads control metrics such as ItemHeight and
		/// margins from controls created there. Layout stays suspended so all adjustments are
		/// applied in one pass.
		/// </summary>
		private void InitializeComponent2()
		{
			this.checkedListContextMenu.SuspendLayout();
			this.statusBar.SuspendLayout();
			this.settingPanel.Panel1.SuspendLayout();
			this.settingPanel.Panel2.SuspendLayout();
			this.settingPanel.SuspendLayout();
			this.buttonPanel.SuspendLayout();
			this.actionPanel.SuspendLayout();
			this.SuspendLayout();

			#region Status Bar
			//Fix a bug of the Mono Project
			//The background color of the status bar is dark on dark themes (eg:Ambiance) but the default background color of the status text is black.
			//the default background color of the status text is changed to white on dark themes.
			if (SystemColors.MenuBar.ToArgb() == Color.Black.ToArgb())
			{
				// The test above compares ARGB values because Color equality also compares names,
				// so a system color would never equal Color.Black.
				statusBar.BackColor = SystemColors.Menu;
			}
			#endregion

			#region Setting Panel
			// The splitter moves in whole list rows.
			settingPanel.SplitterIncrement = checkedList.ItemHeight;

			if (Settings.Default.IsFirstBoot)
			{
				// Sizes the list to show INITIAL_DISPLAY_ITEMS_NUM rows plus margins and both
				// borders; with ItemHeight 16, margins 3 and 3, and border height 1, this gives
				// 3+3+16*7+1*2 = 120.
				Settings.Default.SettingPanel_SplitterDistance = checkedList.Margin.Top + checkedList.Margin.Bottom
					+ checkedList.ItemHeight * INITIAL_DISPLAY_ITEMS_NUM
					+ SystemInformation.BorderSize.Height * 2;
			}

			// On later runs this is the distance stored by SaveSettings at the previous close.
			settingPanel.SplitterDistance = Settings.Default.SettingPanel_SplitterDistance;

			// The home page is loaded only if its file exists; otherwise the pane stays blank
			// until an item is selected.
			if (File.Exists(ItemConstants.HOME_FILE_PATH))
			{
				browser.Navigate(ItemConstants.HOME_FILE_PATH);
			}
			#endregion

			#region Category Panel
			// Reserves room in the category panel for its vertical scroll bar.
			categoryPanel.Width += SystemInformation.VerticalScrollBarWidth;

			// Restores the extra button panel width if the scroll bar was visible at the last
			// close; MainForm_Resize then adds or removes the same width as visibility changes.
			if (Settings.Default.CategoryPanel_ScrollVisible)
			{
				buttonPanel.Width += SystemInformation.VerticalScrollBarWidth;
			}
			#endregion

			#region Main Form
			// Two-way binding: every resize writes MainForm_Size, and assigning the setting
			// resizes the form, subject to the SettingChanging veto below.
			DataBindings.Add("Size", Settings.Default, "MainForm_Size", true, DataSourceUpdateMode.OnPropertyChanged);
			
			if (Settings.Default.IsFirstBoot)
			{
				StartPosition = FormStartPosition.CenterScreen;
				// Because Size is bound, assigning the setting here resizes the form.
				Settings.Default.MainForm_Size = Settings.Default.MainForm_DefaultSize;
				//DesktopLocation before resizing may be inappropriate.
				//Resizing affects its location at startup. So after resizing to probable state.
			}
			else
			{
				// Location is not bound; SaveSettings stores it explicitly at close.
				DesktopLocation = Settings.Default.MainForm_DesktopLocation;
			}

			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			int fieldCount = ((version.Revision > 0) ? 4 : ((version.Build > 0) ? 3 : 2));
			// The resource title is a format string that takes the version as its first argument.
			Text = string.Format(Text, version.ToString(fieldCount));
			
			Settings.Default.SettingChanging += delegate(object sender, SettingChangingEventArgs e)
			{
				if (e.SettingName == "MainForm_Size" || e.SettingName == "MainForm_DesktopLocation")
				{
					if (WindowState != FormWindowState.Normal)
					{
						//The Data Binding Pattern ( Backup -> Update Current(Backup to Current) -> Save )
						//If the current main form is transitive, Maximize or Minimize state,
						//It Cannot synchronize to size and position of the main form
						//at a Normal state without the Update Current.
						//But the problem is called by the Width property when maximizing
						//Workaroud it by cancel the update.
						e.Cancel = true;
					}
				}
			};
			#endregion

			// Resumes in the same order the layouts were suspended.
			checkedListContextMenu.ResumeLayout(false);
			statusBar.ResumeLayout(false);
			statusBar.PerformLayout();
			settingPanel.Panel1.ResumeLayout(false);
			settingPanel.Panel2.ResumeLayout(false);
			settingPanel.ResumeLayout(false);
			buttonPanel.ResumeLayout(false);
			actionPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		/// <summary>
		/// Rows shown in the list on first boot.
		/// </summary>
		private const int INITIAL_DISPLAY_ITEMS_NUM = 7;
		
		private ToolStripStatusLabel statusLabel;
		private ToolStripProgressBar progressBar;
		private ToolStripStatusLabel countLabel;
		private StatusStrip statusBar;
		private ContextMenuStrip checkedListContextMenu;
		private ToolStripMenuItem copyMenuItem;
		private SplitContainer settingPanel;
		private ModifiedCheckedListBox checkedList;
		private WebBrowser browser;
		private FlowLayoutPanel categoryPanel;
		private Button exitButton;
		private Button restoreButton;
		private Button accelButton;
		private Panel buttonPanel;
		private Panel actionPanel;
		private Label lineLabel;
		private BackgroundWorker bgWorker;
		
		/// <summary>
		/// categories holds everything loaded; items holds only enabled items from all categories,
		/// and it is what ConfigureSettings, the restore dialog and the progress maximum work on.
		/// </summary>
		private IList<Category> categories;
		private IList<Item> items;
		
		/// <summary>
		/// Scroll bar visibility as of the last width adjustment; MainForm_Resize compares it with
		/// the live state.
		/// </summary>
		private bool categoryPanelScrollVisible;
		/// <summary>
		/// Persistent status text. Hover texts overwrite statusLabel only until mouse leave, and a
		/// non-empty value also overrides the browser's status text.
		/// </summary>
		private string currentStatus;
		private Category selectedCategory;
		private Item selectedItem;
		/// <summary>
		/// Both counts cover items visible in the list, meaning enabled items, or all items when
		/// ShowUnsupportedSettings is on; allCount is set only in LoadCategories.
		/// </summary>
		private int uncheckedCount, allCount;
		/// <summary>
		/// The designer text of countLabel, captured before it is first overwritten, and then used
		/// as the format for both counts.
		/// </summary>
		private string countLabelFormat;
		
		/// <summary>
		/// Holding Ctrl at startup resets every setting to its default.
		/// </summary>
		public MainForm()
		{
			if (Control.ModifierKeys == Keys.Control)
			{
				Settings.Default.Reset();
			}
			
			// Copies settings from an earlier installed version once; setting IsUpgraded skips
			// this on later starts after settings are saved.
			if (!Settings.Default.IsUpgraded)
			{
				Settings.Default.Upgrade();
				Settings.Default.IsUpgraded = true;
			}
			
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			// Must follow InitializeComponent, whose controls it adjusts.
			InitializeComponent2();
		}
		
		private void MainForm_Load(object sender, EventArgs e)
		{
			LoadCategories();
			// Starts from the saved value, which matches the width already added in
			// InitializeComponent2.
			categoryPanelScrollVisible = Settings.Default.CategoryPanel_ScrollVisible;
		}
		
		private void MainForm_Shown(object sender, EventArgs e)
		{
			// Clears the designer text from the status label.
			UpdateCurrentStatus(string.Empty);
			
			//The Task Auto Start After Main Form Shown
			
			if (!Settings.Default.IsFirstBoot)
			{
				// The prompt below appears only until the first close, which clears IsFirstBoot.
				return;
			}
			
            if (SystemRestoreUtilities.HAS_SYSTEM_RESTORE)
            {				
				// Answering Yes to the original-backup prompt turns system restore off; No turns
				// it on.
				Settings.Default.UseSystemRestore = !(DialogResult.Yes == MessageUtilities.ShowInfoConfirm(Resources.MSG_UseOriginalBackup));
            }
		}

		private void MainForm_Resize(object sender, EventArgs e)
		{
			// Don't use event ScrollableSizeChanged, because of that event not follow show and hide of vertical scrollbar.
			bool isShown = categoryPanel.VerticalScroll.Visible;

			// When the scroll bar appears with a width of 17, the button panel grows by 17; when
			// it disappears, the panel shrinks by 17.
			if (categoryPanelScrollVisible != isShown)
			{
				int vscrollWidth = SystemInformation.VerticalScrollBarWidth;

				buttonPanel.Width += (isShown ? vscrollWidth : -vscrollWidth);
				
				categoryPanelScrollVisible = isShown;
			}
		}
		
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stops the user-name thread before settings are saved and the process ends.
			OSUtilities.AbortUserNameThread();
			SaveSettings();
		}
		
		private void SaveSettings()
		{
			Settings.Default.MainForm_DesktopLocation = this.DesktopLocation;
			Settings.Default.CategoryPanel_ScrollVisible = categoryPanel.VerticalScroll.Visible;
			Settings.Default.SettingPanel_SplitterDistance = settingPanel.SplitterDistance;
			// Until a close runs this method, first-boot sizing and the backup prompt repeat on
			// each start.
			Settings.Default.IsFirstBoot = false;
			
			Settings.Default.Save();
		}
		
		private void LoadCategories()
		{
			categories = ItemUtilities.Load();
			items = new List<Item>();
			
			Button button = null;
			
			foreach (Category category in categories)
			{
				foreach (Item item in category.Items)
				{
					if (item.Enabled)
					{
						items.Add(item);
					}
					
					// Counters are incremented, not reset, so this method relies on being called
					// once.
					if (item.Enabled || Settings.Default.ShowUnsupportedSettings)
					{
						if (!item.Checked)
						{
							uncheckedCount++;
						}
						
						allCount++;
					}
				}
				
				Button categoryButton = createButton(category);
				categoryPanel.Controls.Add(categoryButton);
					
				// The first category's button is clicked after the loop to fill the list.
				if (button == null)
				{
					button = categoryButton;
				}
			}
			
			if (button != null)
			{
				button.PerformClick();
			}
			
			countLabelFormat = countLabel.Text;
			countLabel.Text = string.Format(countLabelFormat, uncheckedCount, allCount);
			
			// ConfigureSettings steps once per entry in items, so the bar reaches its maximum at
			// the end.
			progressBar.Maximum = items.Count;
		}
		
		/// <summary>
		/// The click and hover handlers find the category by comparing button Text with Label, so
		/// the first category with a matching label wins.
		/// </summary>
		private Button createButton(Category category)
		{
			Button button = new Button();
			button.Font = Settings.Default.CategoryButton_Font;
			button.Size = Settings.Default.Button_Size;
			button.TextImageRelation = Settings.Default.Button_TextImageRelation;
			button.UseVisualStyleBackColor = Settings.Default.Button_UseVisualStyleBackColor;
			button.Text = category.Label;
			button.Image = category.Image;
			button.MouseEnter += new EventHandler(button_MouseEnter);
			button.MouseLeave += new EventHandler(button_MouseLeave);
			button.Click += new EventHandler(button_Click);
			
			return button;
		}
		
		private void ConfigureSettings()
		{
			// Every item in items writes its backup into this one object.
			Backup newBackup = new Backup();
			
			// If either backup is disabled, answering Yes to the warning aborts without changing
			// anything.
			if (!Backup.DEFAULT.Enabled || !newBackup.Enabled)
			{
				DialogResult confirmResult = MessageUtilities.ShowWarningConfirm(Resources.MSG_BackupDisabled);

				if (DialogResult.Yes == confirmResult)
				{
					MessageUtilities.ShowInfo(Resources.MSG_SettingsUnchanged);
					
					return;
				}
			}

			UpdateCurrentStatus(Resources.TXT_ChangingSettings);
			
			bool isChanged = false;
			
			foreach (Item item in items)
			{
				progressBar.PerformStep();
				
				// Items whose check state is unchanged are still backed up; a failure there is
				// only reported.
				if (!item.CheckStatusChanged)
				{
					if (!item.Backup(newBackup))
					{
						MessageUtilities.ShowWarning(string.Format(
							Resources.MSG_BackupFailed_Info, item.Category.Label, item.Title));
					}
					
					continue;
				}

				// If a changed item cannot be backed up, Yes skips it and any other answer
				// configures it without a backup.
				if (!item.Backup(newBackup))
				{
					string confirmString = string.Format(Resources.MSG_BackupFailed_Confirm, item.Category.Label, item.Title);
					DialogResult confirmResult = MessageUtilities.ShowWarningConfirm(confirmString);
					
					if (DialogResult.Yes == confirmResult)
					{
						continue;
					}
				}
				
				if (item.Configure())
				{
					isChanged = true;
				}
				else
				{
					MessageUtilities.ShowWarning(string.Format(
						Resources.MSG_ChangeSettingsFailed, item.Category.Label, item.Title));
				}
			}
			
			MessageUtilities.ShowInfo(isChanged ? Resources.MSG_SettingsChanged : Resources.MSG_SettingsUnchanged);
			
			progressBar.Value = 0;
			UpdateCurrentStatus(string.Empty);
			
			// Backups are saved only when at least one item was configured.
			if (!isChanged)
			{
				return;
			}
			
			Backup.DEFAULT.Save();
			newBackup.Save();
			
			// Redraws the list so it reflects the new item states.
			checkedList.Refresh();
		}

		private void UpdateCurrentStatus(string status)
		{
			currentStatus = status;
			statusLabel.Text = status;
		}

		private void accelButton_MouseEnter(object sender, EventArgs e)
		{
			statusLabel.Text = Resources.TXT_AccelButton;
		}
		
		private void restoreButton_MouseEnter(object sender, EventArgs e)
		{
			// Ctrl inverts the configured mode only where system restore exists; the click
			// handlers use the same rule, so the hover text matches what a click does.
			bool useSystemRestore = Settings.Default.UseSystemRestore;
			
			//Original Backup Mode: Ctrl + Left = Not Ignore System Restore
			if (SystemRestoreUtilities.HAS_SYSTEM_RESTORE && ModifierKeys == Keys.Control)
			{
				useSystemRestore = !useSystemRestore;
			}
			
			statusLabel.Text = useSystemRestore ? Resources.TXT_RestoreButton_SystemRestore : Resources.TXT_RestoreButton_AutoBackup;
		}
		
		private void exitButton_MouseEnter(object sender, EventArgs e)
		{
			statusLabel.Text = Resources.TXT_ExitButton;
		}

		private void button_MouseEnter(object sender, EventArgs e)
		{
			string label = ((Button)sender).Text;
			
			foreach (Category category in categories)
			{
				if (category.Label == label)
				{
					statusLabel.Text = category.Tips;
					break;
				}
			}
		}
		
		private void button_MouseLeave(object sender, EventArgs e)
		{
			// Drops any hover text and shows the persistent status again.
			statusLabel.Text = currentStatus;
		}
		
		private void accelButton_Click(object sender, EventArgs e)
		{
			bool useSystemRestore = Settings.Default.UseSystemRestore;

			//Original Backup Mode: Ctrl + Left = Not Ignore System Restore
			if (SystemRestoreUtilities.HAS_SYSTEM_RESTORE && ModifierKeys == Keys.Control)
			{
				useSystemRestore = !useSystemRestore;
			}

			if (DialogResult.No == MessageUtilities.ShowConfirm(Resources.MSG_ChangeSettings))
			{
				return;
			}
			
			bool isChanged = false;
			
			// Stops at the first item whose check state differs from its starting state.
			foreach (Item item in items)
			{
				if (item.CheckStatusChanged)
				{
					isChanged = true;
					break;
				}
			}
			
			if (!isChanged)
			{
				MessageUtilities.ShowInfo(Resources.MSG_CheckStatusNotChanged);
				
				return;
			}
			
			bool hasRestorePoint = false;
			
			// A restore point is offered only in system-restore mode; declining it goes straight
			// to ConfigureSettings.
			if (useSystemRestore)
			{
				hasRestorePoint = (DialogResult.Yes == MessageUtilities.ShowConfirm(Resources.MSG_CreateRestorePoint));
			}
			
			if (hasRestorePoint)
			{
				// The button stays disabled and the bar in marquee mode until
				// bgWorker_RunWorkerCompleted, which then runs ConfigureSettings.
				accelButton.Enabled = false;
				progressBar.Style = ProgressBarStyle.Marquee;
				
				UpdateCurrentStatus(Resources.TXT_CreatingRestorePoint);

				bgWorker.RunWorkerAsync();
			}
			else
			{
				ConfigureSettings();
			}
		}
		
		private void restoreButton_Click(object sender, EventArgs e)
		{
			bool useSystemRestore = Settings.Default.UseSystemRestore;
			
			//Original Backup Mode: Ctrl + Left = Not Ignore System Restore
			if (SystemRestoreUtilities.HAS_SYSTEM_RESTORE && ModifierKeys == Keys.Control)
			{
				useSystemRestore = !useSystemRestore;
			}

			if (useSystemRestore)
			{
                // A failure to launch system restore is reported as a warning.
                if (!SystemRestoreUtilities.RunSystemRestore())
                {
					MessageUtilities.ShowWarning(Resources.MSG_RunSystemRestoreFailed);
                }
			}
			else if (BackupUtilities.OpenRestoreDialog(items.ToArray()))
			{
				// Check only visible item
				uncheckedCount = 0;
				// Recounts from zero because the restore dialog may change Checked on items in any
				// category; allCount stays as it is.
				foreach (Category category in categories)
				{
					foreach (Item item in category.Items)
					{
						if (item.Enabled || Settings.Default.ShowUnsupportedSettings)
						{
							if (!item.Checked)
							{
								uncheckedCount++;
							}
						}
					}
				}
				countLabel.Text = string.Format(countLabelFormat, uncheckedCount, allCount);


				// Rebuilds the list so its check boxes show the restored states.
				UpdateCheckedListBox(selectedCategory);
			}
		}

		private void exitButton_Click(object sender, EventArgs e)
		{
			// Application.Exit raises FormClosing, so settings are still saved.
			Application.Exit();
		}

		private void button_Click(object sender, EventArgs e)
		{
			string label = ((Button)sender).Text;
			
			foreach (Category category in categories)
			{
				if (category.Label == label)
				{
					selectedCategory = category;
					UpdateCheckedListBox(selectedCategory);
					
					break;
				}
			}
		}

		private void UpdateCheckedListBox(Category category)
		{
			// The list is rebuilt from the items, each check box taking its state from
			// Item.Checked.
			checkedList.ClearSelected();
			checkedList.Items.Clear();
			
			foreach (Item item in category.Items)
			{
				if (item.Enabled || Settings.Default.ShowUnsupportedSettings)
				{
					checkedList.Items.Add(item, item.Checked);
				}
			}
		}
		
		private void checkedList_SelectedIndexChanged(object sender, EventArgs e)
		{
			Item item = (Item)((CheckedListBox)sender).SelectedItem;
			
			// Navigates only when the selection moves to a different item, so the description page
			// is not reloaded.
			if ((item != null) && !ReferenceEquals(item, selectedItem))
			{
				browser.Navigate(item.Description);
				selectedItem = item;
			}
		}

		private void checkedList_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Takes the item from SelectedItem, which CheckOnClick sets by the same click that
			// toggles the box.
			Item item = (Item)((CheckedListBox)sender).SelectedItem;
			
			// Unsupported items shown through ShowUnsupportedSettings leave Item.Checked and the
			// count unchanged.
			if ((item != null) && item.Enabled)
			{
				item.Checked = (CheckState.Checked == e.NewValue);
				// Checking decrements the unchecked count and unchecking increments it; with 5 of
				// 20 unchecked, checking one shows 4 and 20.
				countLabel.Text = string.Format(countLabelFormat, item.Checked ? --uncheckedCount : ++uncheckedCount, allCount);
			}
		}

		private void browser_StatusTextChanged(object sender, EventArgs e)
		{
			// A non-empty persistent status takes priority over link text from the browser.
			if (!string.IsNullOrEmpty(currentStatus))
			{
				statusLabel.Text = currentStatus;
			}
			else
			{
				string status = browser.StatusText;
				Uri statusUri;
				
				if (Uri.TryCreate(status, UriKind.Absolute, out statusUri))
				{
					// Local links are shown relative to the current page.
					if (statusUri.IsLoopback)
					{
						statusUri = browser.Url.MakeRelativeUri(statusUri);
					}
					
					// Unescapes the text, so %20 is shown as a space.
					status = Uri.UnescapeDataString(statusUri.OriginalString);
				}
				
				statusLabel.Text = status;
			}
		}

		private void browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
		{
			// Non-loopback links are handed to the system's default handler and never open in the
			// pane; finally cancels the navigation even when the launch throws.
			if (!e.Url.IsLoopback)
			{
				try
				{
					Process.Start(e.Url.AbsoluteUri);
				}
				catch (Win32Exception)
				{
					// ignore and let browser to process events.
				}
				catch (FileNotFoundException)
				{
					// ignore and let browser to process events.
				}
				finally
				{
					e.Cancel = true;
				}
			}
		}

		private void copyMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				// Passing true keeps the title on the clipboard after the application exits;
				// ExternalException is thrown when the clipboard cannot be opened.
				Clipboard.SetDataObject(((Item)checkedList.SelectedItem).Title, true);
			}
			catch (ExternalException)
			{
				// about the usage of windows clipboard, ignore this opration which is not so important.
			}
		}

		private void checkedListContextMenu_Opening(object sender, CancelEventArgs e)
		{
			// The copy item is disabled when nothing is selected, so the copy handler has an item
			// to cast.
			copyMenuItem.Enabled = (checkedList.SelectedItem != null);
		}
		
		private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on a worker thread without touching controls; the status is boxed into Result
			// for the completed handler.
			e.Result = SystemRestoreUtilities.CreateRestorePoint();

			//If the task is cancelled during the function is running, 
			//The (Async or Not Async) task does not abort. (This is not a true cancellation feature).
			//Only keep the Task Status
			//Because this feature is not having the purpose, do not provide the cancellation.
			if (((BackgroundWorker)sender).CancellationPending)
			{
				e.Cancel = true;
				return;
			}
		}
		
		private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The controls are reset before any early return, so the button is re-enabled in every
			// outcome.
			accelButton.Enabled = true;
			progressBar.Style = ProgressBarStyle.Blocks;
			UpdateCurrentStatus(string.Empty);
			
			if (e.Cancelled)
			{
				/*
				 * If the background operation was cancelled, this property (e) has a value of true.
				 * If the background operation raised an exception, the Error property of e Contains a reference to the exception.
				 * If the background operation completed normally, this property Contains the result of the computation.
				 */

				return;
			}
			
			if (e.Error != null)
			{
				return;
			}
			
			RestorePointStatus restorePointStatus = (RestorePointStatus) e.Result;

			// This message box can not abort after set DefaultDesktopOnly to false.
			if (restorePointStatus == RestorePointStatus.DISABLED
				&& DialogResult.No == MessageUtilities.ShowInfoConfirm(Resources.MSG_SystemRestoreDisabled))
			{
				// If restore is disabled and the user answers No, the case is handled as a
				// failure, which offers to continue without a restore point.
				restorePointStatus = RestorePointStatus.FAILED;
			}

			switch (restorePointStatus)
			{
				case RestorePointStatus.CREATED:
					// The completed handler runs on the UI thread, so ConfigureSettings can update
					// controls and show dialogs.
					ConfigureSettings();
					break;
				case RestorePointStatus.FAILED:
					
					// Yes aborts and leaves the settings unchanged.
					if (DialogResult.Yes == MessageUtilities.ShowWarningConfirm(Resources.MSG_CreateRestorePointFailed_ConfirmAbort))
					{
						MessageUtilities.ShowInfo(Resources.MSG_SettingsUnchanged);
					}
					else
					{
						ConfigureSettings();
					}

					break;
				case RestorePointStatus.DISABLED:
					// Opens the system properties so restore can be turned on; no setting is
					// changed on this path.
					SystemRestoreUtilities.ShowSystemProperty();
					MessageUtilities.ShowWarning(Resources.MSG_CreateRestorePointFailed);
					MessageUtilities.ShowInfo(Resources.MSG_SettingsUnchanged);
					break;
			}
		}
	}
}
