/*
 * Static wrappers over MessageBox.Show that always use the application caption from the resources.
 * Each family fixes an icon: Error, Warning, Information or Question. The single-argument forms
 * show only OK, while the *Confirm forms use Yes/No and return the clicked result for the caller
 * to test. All exception overloads end in ShowError(message, file, e), which builds the text from
 * resource format strings.
 */
using System;
using System.Windows.Forms;

namespace WinAccel.Utilities
{
    static class MessageUtilities
    {
        internal static DialogResult ShowError( string message )
        {
            return Show( message, MessageBoxIcon.Error );
        }

        internal static DialogResult ShowError( string message, MessageBoxButtons buttons )
        {
            return Show( message, buttons, MessageBoxIcon.Error );
        }

        internal static DialogResult ShowError( Exception e )
        {
            // Chains as ShowError(e) → ShowError(null, e) → ShowError(null, null, e).
            return ShowError( null, e );
        }

        internal static DialogResult ShowError( string message, Exception e )
        {
            return ShowError( message, null, e );
        }

        internal static DialogResult ShowError( string message, string file, Exception e )
        {
            // Turns a null message into empty text before formatting.
            message = message ?? string.Empty;
            // Chooses the format string by whether a file name is given. The message, the optional
            // file and the exception are passed as format arguments.
            message = file == null
                ? string.Format( Properties.Resources.MSG_ErrorMessage, message, e )
                : string.Format( Properties.Resources.MSG_ErrorMessageWithFile, message, file, e );

            // Outside Windows 9x, appends the copy hint after a blank line.
            if ( ! OSFlag.Win9x ) {
                message += "\n\n" + Properties.Resources.MSG_CopyErrorMessage;
            }

            return ShowError( message );
        }

        internal static DialogResult ShowWarning( string message )
        {
            return Show( message, MessageBoxIcon.Warning );
        }

        internal static DialogResult ShowWarning( string message, MessageBoxButtons buttons )
        {
            return Show( message, buttons, MessageBoxIcon.Warning );
        }

        internal static DialogResult ShowInfo( string message )
        {
            return Show( message, MessageBoxIcon.Information );
        }

        internal static DialogResult ShowInfo( string message, MessageBoxButtons buttons )
        {
            return Show( message, buttons, MessageBoxIcon.Information );
        }

        internal static DialogResult ShowConfirm( string message )
        {
            // Defaults to Yes/No buttons with the Question icon.
            return ShowConfirm( message, MessageBoxButtons.YesNo );
        }

        internal static DialogResult ShowConfirm( string message, MessageBoxButtons buttons )
        {
            return Show( message, buttons, MessageBoxIcon.Question );
        }

        internal static DialogResult ShowErrorConfirm( string message )
        {
            return ShowError( message, MessageBoxButtons.YesNo );
        }

        internal static DialogResult ShowWarningConfirm( string message )
        {
            return ShowWarning( message, MessageBoxButtons.YesNo );
        }

        internal static DialogResult ShowInfoConfirm( string message )
        {
            return ShowInfo( message, MessageBoxButtons.YesNo );
        }

        internal static DialogResult Show( string message, MessageBoxIcon icon )
        {
            return MessageBox.Show( message, Properties.Resources.TXT_MessageBoxCaption, MessageBoxButtons.OK, icon );
        }

        internal static DialogResult Show( string message, MessageBoxButtons buttons, MessageBoxIcon icon )
        {
            return MessageBox.Show( message, Properties.Resources.TXT_MessageBoxCaption, buttons, icon );
        }

        internal static DialogResult Show( string message, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton )
        {
            // Same as the overloads above, plus a caller-chosen default button.
            return MessageBox.Show( message, Properties.Resources.TXT_MessageBoxCaption, buttons, icon, defaultButton );
        }
    }
}
