namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for FirmwareDetailView.xaml
    /// </summary>
    public partial class FirmwareDetailView
    {
        public FirmwareDetailView()
        {
            // Loads the XAML content defined for this view.
            InitializeComponent();
        }
    }
}
