using GalaSoft.MvvmLight.Messaging;
using UpdateManager.ViewModels.Messages;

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

            // The update page reports its progress for the taskbar button.
            Messenger.Default.Register<TaskbarProgressState>(this, message => Dispatcher.Invoke(() =>
            {
                TaskbarItemInfo.ProgressState = message.State;
                TaskbarItemInfo.ProgressValue = message.Progress;
            }));
        }
    }
}
