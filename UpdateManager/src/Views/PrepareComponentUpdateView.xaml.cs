using System.Windows.Controls;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for PrepareComponentUpdateView.xaml
    /// </summary>
    public partial class PrepareComponentUpdateView
    {
        public PrepareComponentUpdateView()
        {
            // The BusyIndicator field is set only after InitializeComponent runs.
            InitializeComponent();
        }
    }
}
