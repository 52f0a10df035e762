namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for ContactAndSupportView.xaml
    /// </summary>
    public partial class ContactAndSupportView
    {
        public ContactAndSupportView()
        {
            // Loads the XAML content defined for this view.
            InitializeComponent();
        }
    }
}
