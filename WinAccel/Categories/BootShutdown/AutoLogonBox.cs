/*
 * A modal, fixed-border dialog that asks for a user name, domain and password, with the first two
 * filled in from the current Windows session. The controls are built in code from the form's
 * resources rather than from a designer. The static constructor calls
 * OSUtilities.StartUserNameThread once, before the first dialog is created. When the dialog is
 * closed with OK, the FormClosing handler checks the user name and can cancel the close. Callers
 * read UserName, DomainName and Password after the dialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using WinAccel.Properties;
using WinAccel.Utilities;

namespace WinAccel.Categories.BootShutdown
{
    class AutoLogonBox : Form
    {
        #region メンバ
        /// <summary>
        /// Kept as fields because the properties and the closing handler read them after
        /// InitializeComponent2 has built the layout.
        /// </summary>
        private TextBox userNameBox;
        private TextBox domainNameBox;
        private TextBox passwordBox;
        private string MSG_EmptyUserName;
        /// <summary>
        /// Used as a format string, with the entered user name as argument {0}.
        /// </summary>
        private string MSG_UnregisteredUserName;
        #endregion メンバ

        #region プロパティ
        /// <summary>
        /// Returns the text exactly as typed, without trimming. Still readable after the dialog has
        /// closed.
        /// </summary>
        internal string UserName
        {
            get { return userNameBox.Text; }
        }

        internal string DomainName
        {
            get { return domainNameBox.Text; }
        }

        internal string Password
        {
            get { return passwordBox.Text; }
        }
        #endregion プロパティ

        /// <summary>
        /// Runs once per type initialization, before the first instance or static member access.
        /// </summary>
        static AutoLogonBox()
        {
            OSUtilities.StartUserNameThread();
        }

        #region #AutoLogonBox() -- コンストラクタ
        internal AutoLogonBox()
        {
            InitializeComponent2();

            // Prefills from the running session, so in the common case only the password needs
            // typing.
            userNameBox.Text = Environment.UserName;
            domainNameBox.Text = Environment.UserDomainName;
            // Puts the initial focus in the password box.
            passwordBox.Select();
        }
        #endregion #AutoLogonBox()

        #region #InitializeComponent2() -- コントロール初期化2
        /// <summary>
        /// Builds a two-column grid. Row 0 holds the description across both columns, rows 1–3 hold
        /// label/text box pairs, row 4 holds the note across both columns, and row 5 holds the
        /// button panel in column 1.
        /// </summary>
        private void InitializeComponent2()
        {
            ComponentResourceManager resources = new ComponentResourceManager( typeof( AutoLogonBox ) );

            // Batches layout while controls are added. ResumeLayout(false) below ends the batch
            // without forcing an immediate layout pass.
            SuspendLayout();

            // テーブルレイアウト
            TableLayoutPanel tableLayout = new TableLayoutPanel();
            tableLayout.Padding = new Padding( 6, 8, 5, 2 );

            // ラベル
            Label descLabel = CreateLabel( "descLabel", resources );
            tableLayout.SetColumnSpan( descLabel, 2 );
            tableLayout.Controls.Add( descLabel, 0, 0 );

            Label userNameLabel = CreateLabel( "userNameLabel", resources );
            userNameLabel.Anchor = AnchorStyles.Left;
            tableLayout.Controls.Add( userNameLabel, 0, 1 );

            userNameBox = CreateTextBox();
            tableLayout.Controls.Add( userNameBox, 1, 1 );
            Label domainNameLabel = CreateLabel( "domainNameLabel", resources );
            domainNameLabel.Anchor = AnchorStyles.Left;
            tableLayout.Controls.Add( domainNameLabel, 0, 2 );

            domainNameBox = CreateTextBox();
            tableLayout.Controls.Add( domainNameBox, 1, 2 );

            Label passwordLabel = CreateLabel( "passwordLabel", resources );
            passwordLabel.Anchor = AnchorStyles.Left;
            tableLayout.Controls.Add( passwordLabel, 0, 3 );

            passwordBox = CreateTextBox();
            passwordBox.UseSystemPasswordChar = true;
            tableLayout.Controls.Add( passwordBox, 1, 3 );

            Label noteLabel = CreateLabel( "noteLabel", resources );
            tableLayout.SetColumnSpan( noteLabel, 2 );
            tableLayout.Controls.Add( noteLabel, 0, 4 );

            // ボタン
            Button okButton = CreateButton( "okButton", resources );
            okButton.DialogResult = DialogResult.OK;
            AcceptButton = okButton;

            Button cancelButton = CreateButton( "cancelButton", resources );
            cancelButton.DialogResult = DialogResult.Cancel;
            // A plain Panel does not arrange its children, so Cancel is placed by hand. For
            // example, with margins of 3 on each side, Cancel starts 6 pixels after OK's right
            // edge.
            cancelButton.Left = okButton.Right + okButton.Margin.Right + cancelButton.Margin.Left;
            // Drops the right margin so the panel's preferred size ends exactly at Cancel's edge.
            cancelButton.Margin = new Padding( cancelButton.Margin.Left, cancelButton.Margin.Top, 0, cancelButton.Margin.Bottom );
            CancelButton = cancelButton;

            // ボタンパネル
            Panel buttonPanel = new Panel();
            buttonPanel.Anchor = AnchorStyles.Right;
            buttonPanel.Controls.Add( okButton );
            buttonPanel.Controls.Add( cancelButton );
            // Sizes the panel to its two buttons before it goes into the table cell.
            buttonPanel.Size = buttonPanel.PreferredSize;
            tableLayout.Controls.Add( buttonPanel, 1, 5 );

            // テーブルレイアウト
            tableLayout.Size = tableLayout.PreferredSize;
            Controls.Add( tableLayout );

            // フォーム
            resources.ApplyResources( this, "$this" );
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // Together with GrowAndShrink, this lets the form fit the table's preferred size.
            AutoSize = true;
            FormClosing += new FormClosingEventHandler( AutoLogonBox_FormClosing );

            ResumeLayout( false );

            // その他
            MSG_EmptyUserName = resources.GetString( "MSG_EmptyUserName" );
            MSG_UnregisteredUserName = resources.GetString( "MSG_UnregisteredUserName" );
        }

        private static Label CreateLabel( string resourceName, ComponentResourceManager resources )
        {
            Label label = new Label();
            resources.ApplyResources( label, resourceName );
            label.Margin = new Padding( 3 );
            // Resized only after ApplyResources, so the size fits the localized text.
            label.Size = label.PreferredSize;
            return label;
        }

        private static TextBox CreateTextBox()
        {
            return new TextBox() {
                Anchor = AnchorStyles.Left | AnchorStyles.Right
            };
        }

        private static Button CreateButton( string resourceName, ComponentResourceManager resources )
        {
            Button button = new Button();
            resources.ApplyResources( button, resourceName );
            return button;
        }
        #endregion #InitializeComponent2()

        #region #OnFormClosing(e) -- 閉じられる時
        private void AutoLogonBox_FormClosing( object sender, FormClosingEventArgs e )
        {
            // Only an OK close is validated. Cancel or the window's close box always closes.
            if ( DialogResult.OK != DialogResult ) {
                return;
            }

            // Resets the box to the session user and keeps the dialog open.
            if ( String.Empty == UserName ) {
                MessageUtilities.ShowWarning( MSG_EmptyUserName );
                userNameBox.Text = Environment.UserName;
                e.Cancel = true;
                return;
            }

            // The current user is accepted without any account lookup. The comparison ignores
            // case.
            if ( Environment.UserName.Equals( UserName, StringComparison.OrdinalIgnoreCase ) ) {
                return;
            }

            // The lookup only runs when the setting is on, because && stops early when it is off.
            // Answering Yes lets the dialog close; any other answer keeps it open.
            if ( Settings.Default.UseUserNameThread && ! OSUtilities.ExistsUserAccount( UserName ) ) {
                string message = String.Format( MSG_UnregisteredUserName, UserName );
                e.Cancel = ! ( DialogResult.Yes == MessageUtilities.ShowWarningConfirm( message ) );
            }
        }
        #endregion #OnFormClosing(e)
    }
}
