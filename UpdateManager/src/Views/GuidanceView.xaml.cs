using System.Diagnostics;
using System.Linq;
using System.Windows.Navigation;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for GuidanceView.xaml
    /// </summary>
    public partial class GuidanceView
    {
        public GuidanceView()
        {
            InitializeComponent();
        }
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var url = e.Uri.AbsoluteUri;

            //If the URL contains [youtube and[embed], then clicking on it should take it to the YouTube URL
            const string urlPath = @"https://www.youtube.com/watch?v=";
            // Embedded video links open in the browser as a watch page. The id is the last path
            // segment, so ".../embed/abc" becomes "watch?v=abc". Other links, such as the guides'
            // PDF files, open as they are; a file link opens the local file.
            if (url.Contains("youtube") && url.Contains("embed"))
            {
                var id = url.Split('/').Last();
                Process.Start(new ProcessStartInfo(urlPath + id));
                e.Handled = true;
            }
            else
            {
                Process.Start(new ProcessStartInfo(e.Uri.IsFile ? e.Uri.LocalPath : url));
                e.Handled = true;
            }
        }
    }
}
