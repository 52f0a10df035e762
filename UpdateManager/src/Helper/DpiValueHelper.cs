using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace UpdateManager.Helper
{
    /// <summary>
    /// The DPI value helper class helps to get the DPI scaling factor of a visual.
    /// </summary>
    internal class DpiValueHelper
    {
        /// <summary>
        /// Gets or sets the factor.
        /// </summary>
        /// <value>
        /// The factor.
        /// </value>
        public double Factor { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiValueHelper"/> class.
        /// </summary>
        /// <param name="visual">The visual.</param>
        public DpiValueHelper(Visual visual)
        {
            int pixelX;
            // Factor is the X scale from device-independent units to pixels. For example, M11 =
            // 1.25 maps 100 units to 125 px, giving a Factor of 1.25.
            TransformToPixels(visual, 100, 100, out pixelX);
            Factor = pixelX / 100.0;
        }

        /// <summary>
        /// Converts the unit x and y to pixel x.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <param name="unitX">The unit x.</param>
        /// <param name="unitY">The unit y.</param>
        /// <param name="pixelX">The pixel x.</param>
        private void TransformToPixels(Visual visual, double unitX, double unitY, out int pixelX)
        {
            Matrix matrix;
            var source = PresentationSource.FromVisual(visual);
            if (source != null)
            {
                matrix = source.CompositionTarget.TransformToDevice;
            }
            else
            {
                // A visual not yet connected to a presentation source has no transform. A
                // temporary HwndSource supplies the system transform and is then disposed.
                using (HwndSource hwndSource = new HwndSource(new HwndSourceParameters()))
                {
                    matrix = hwndSource.CompositionTarget.TransformToDevice;
                }
            }

            // The int cast truncates, so Factor keeps at most two decimals.
            pixelX = (int)(matrix.M11 * unitX);
        }
    }
}
