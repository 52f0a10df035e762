namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for HomeView.xaml
    /// </summary>
    public partial class HomeView
    {
        public HomeView()
        {
            // The BusyIndicator field is set only after InitializeComponent runs.
            InitializeComponent();
        }
    }
}
