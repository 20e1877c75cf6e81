// Stand-in for MahApps.Metro, which cannot be had here: the window and toggle that MainWindow.xaml uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    public class MetroWindow : Window
    {
    }

    /// <summary>
    /// A check box whose Header is its label.
    /// </summary>
    public class ToggleSwitch : CheckBox
    {
        public object Header { get => Content; set => Content = value; }
    }
}
