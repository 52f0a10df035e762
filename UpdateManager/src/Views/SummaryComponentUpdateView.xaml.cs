/*
 * Code-behind for a WPF control that rewrites YouTube embed links into watch-page links and opens
 * them externally.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for SummaryComponentUpdateView.xaml
    /// </summary>
    public partial class SummaryComponentUpdateView : UserControl
    {
        public SummaryComponentUpdateView()
        {
            InitializeComponent();
        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            var uri = e.Uri.AbsoluteUri;
            var prefix = "https://www.youtube.com/watch?v=";

            // Other links stay unhandled and navigate normally; the last path segment becomes the
            // video id, e.g. abc123 from .../embed/abc123.
            if (uri.Contains("youtube") && uri.Contains("embed"))
            {
                Process.Start(new ProcessStartInfo(prefix + uri.Split('/').Last()));
                e.Handled = true;
            }
        }
    }
}
