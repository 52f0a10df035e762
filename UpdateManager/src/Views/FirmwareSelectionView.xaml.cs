namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for FirmwareSelectionView.xaml
    /// </summary>
    public partial class FirmwareSelectionView
    {
        public FirmwareSelectionView()
        {
            // Loads the XAML content defined for this view.
            InitializeComponent();
        }
    }
}
