/*
 * Code-behind for a WPF user control whose constructor only loads its markup-defined layout.
 */
using System.Windows.Controls;

namespace UpdateManager.Views
{
    /// <summary>
    /// Interaction logic for SerialPortSelectionView.xaml
    /// </summary>
    public partial class SerialPortSelectionView : UserControl
    {
        public SerialPortSelectionView()
        {
            this.InitializeComponent();
        }
    }
}
