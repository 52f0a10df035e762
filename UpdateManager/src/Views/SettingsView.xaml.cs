using System.Windows.Controls;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : UserControl
    {
        public SettingsView()
        {
            // Assigns the LicenseKey field from the XAML; it stays null before this.
            this.InitializeComponent();
        }
    }
}
