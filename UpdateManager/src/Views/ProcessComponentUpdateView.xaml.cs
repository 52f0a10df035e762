using System.Windows.Controls;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for ProcessComponentUpdateView.xaml
    /// </summary>
    public partial class ProcessComponentUpdateView
    {
        public ProcessComponentUpdateView()
        {
            // The Progress bar field is set only after InitializeComponent runs.
            InitializeComponent();
        }
    }
}
