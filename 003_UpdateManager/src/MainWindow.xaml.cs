namespace UpdateManager
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public MainWindow()
        {
            // Loads the window's XAML, which must happen before any element is used.
            InitializeComponent();
        }
    }
}
