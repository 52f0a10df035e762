using System.Windows.Controls;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for PrepareRemovableUpdateView.xaml
    /// </summary>
    public partial class PrepareSdUpdateView
    {
        public PrepareSdUpdateView()
        {
            // The BusyIndicator field is set only after InitializeComponent runs.
            InitializeComponent();
        }
    }
}
