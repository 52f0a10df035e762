namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for CallbackView.xaml
    /// </summary>
    public partial class CallbackView
    {
        public CallbackView()
        {
            // Loads the XAML content defined for this view.
            InitializeComponent();
        }
    }
}
