/*
 * Shows Telerik RadWindow alert and confirm dialogs. The OK and Cancel labels come from the
 * resource strings, and each dialog is centred on an optional owner. Confirm blocks its caller
 * until the user closes the dialog, then returns the dialog's result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Telerik.Windows.Controls;
using Strings = MELDADEX.App.ImportUtility.Resources.Strings;

namespace MELDADEX.App.ImportUtility.Common.Helper
{
    public static class MessageHelper
    {
        public static void Alert(string message, string title, ContentControl iOwner = null)
        {
            // The message sits in a wrapping TextBlock 400 units wide, so long text breaks into
            // lines instead of widening the dialog.
            var txtBlock = new TextBlock();
            txtBlock.Width = 400;
            txtBlock.Text = message;
            txtBlock.TextWrapping = TextWrapping.Wrap;
            var parameters = new DialogParameters();
            parameters.Content = txtBlock;
            parameters.OkButtonContent = Strings.Global_Button_Ok;
            parameters.Header = title;
            if (iOwner != null)
            {
                parameters.Owner = iOwner;
            }
            parameters.DialogStartupLocation = WindowStartupLocation.CenterOwner;
            RadWindow.Alert(parameters);
        }

        /// <summary>
        /// Overload that takes the owner second and the title as optional. It only reorders the
        /// arguments for the main Confirm.
        /// </summary>
        public static bool? Confirm(string message, ContentControl iOwner = null, string title = "")
        {
            return Confirm(message, title, iOwner);
        }

        public static bool? Confirm(string message, string title, ContentControl iOwner = null)
        {
            bool? result = null;
            var parameters = new DialogParameters
            {
                Content = message,
                OkButtonContent = Strings.Global_Button_Ok,
                CancelButtonContent = Strings.Global_Button_Cancel,
                Header = title,
                DialogStartupLocation = WindowStartupLocation.CenterOwner
            };
            if (iOwner != null)
            {
                parameters.Owner = iOwner;
            }
            // RadWindow.Confirm returns before the dialog is closed, so a nested dispatcher frame
            // waits until Closed has set result.
            var frame = new DispatcherFrame();
            parameters.Closed += (sender, arg) => { result = arg.DialogResult; frame.Continue = false; };
            RadWindow.Confirm(parameters);
            // PushFrame keeps processing dispatcher messages on the calling thread until the
            // Closed handler clears Continue. The result stays null if the dialog closes without a
            // DialogResult.
            Dispatcher.PushFrame(frame);
            return result;
        }
    }
}
