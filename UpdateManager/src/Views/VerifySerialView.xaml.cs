using System.Windows.Controls;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for VerifySerialView.xaml
    /// </summary>
    public partial class VerifySerialView : UserControl
    {
        public VerifySerialView()
        {
            // Loads the XAML markup; must run before the control is used.
            this.InitializeComponent();
        }
    }
}
