// Stand-in for the Telerik WPF controls' RadWindow dialogs and DialogParameters, which no registry
// serves. Only the members that MessageHelper calls: the dialog is shown through WPF's MessageBox.
using System;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class WindowClosedEventArgs : EventArgs
    {
        public bool? DialogResult { get; set; }
    }

    public class DialogParameters
    {
        public object Content { get; set; }
        public object OkButtonContent { get; set; }
        public object CancelButtonContent { get; set; }
        public object Header { get; set; }
        public ContentControl Owner { get; set; }
        public WindowStartupLocation DialogStartupLocation { get; set; }

        public event EventHandler<WindowClosedEventArgs> Closed;

        internal void OnClosed(bool? dialogResult)
        {
            Closed?.Invoke(this, new WindowClosedEventArgs { DialogResult = dialogResult });
        }
    }

    public static class RadWindow
    {
        public static void Alert(DialogParameters dialogParameters)
        {
            Show(dialogParameters, MessageBoxButton.OK);
        }

        public static void Confirm(DialogParameters dialogParameters)
        {
            Show(dialogParameters, MessageBoxButton.OKCancel);
        }

        private static void Show(DialogParameters dialogParameters, MessageBoxButton buttons)
        {
            var text = dialogParameters.Content is TextBlock textBlock ? textBlock.Text : Convert.ToString(dialogParameters.Content);
            // Only Content and Header reach MessageBox here; Telerik uses OkButtonContent and
            // CancelButtonContent as button labels, and Owner and DialogStartupLocation for
            // placement.
            var result = MessageBox.Show(text, Convert.ToString(dialogParameters.Header), buttons);
            dialogParameters.OnClosed(result == MessageBoxResult.OK);
        }
    }
}
