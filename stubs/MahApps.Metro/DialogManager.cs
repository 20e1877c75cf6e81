// Stand-in for MahApps.Metro, which cannot be had here: its message dialog, shown as a WPF MessageBox.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public static class DialogManager
    {
        /// <summary>
        /// Queues the message on the UI thread and returns at once; the task ends when it is closed.
        /// </summary>
        public static Task ShowMessageAsync(MetroWindow window, string title, string message)
        {
            return Application.Current.Dispatcher.InvokeAsync(() => MessageBox.Show(window, message, title)).Task;
        }
    }
}
