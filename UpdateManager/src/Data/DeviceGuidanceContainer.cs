using System.Drawing;
using System.IO;

namespace UpdateManager.Data
{
    /// <summary>
    /// Class DeviceGuidanceContainer.
    /// </summary>
    public class DeviceGuidanceContainer
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path { get; }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        /// <value>The name of the device.</value>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device image.
        /// </summary>
        /// <value>The device image.</value>
        public Image DeviceImage { get; set; }

        /// <summary>
        /// Gets or sets the calibartion document path.
        /// </summary>
        /// <value>The calibartion document path.</value>
        public string CalibartionDocumentPath { get; set; }

        /// <summary>
        /// Gets or sets the last steps document path.
        /// </summary>
        /// <value>The last steps document path.</value>
        public string LastStepsDocumentPath { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [calibartion document exist].
        /// </summary>
        /// <value><c>true</c> if [calibartion document exist]; otherwise, <c>false</c>.</value>
        public bool CalibartionDocumentExist { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [last steps document exist].
        /// </summary>
        /// <value><c>true</c> if [last steps document exist]; otherwise, <c>false</c>.</value>
        public bool LastStepsDocumentExist { get; set; }

        /// <summary>
        /// Gets or sets the calibartion video path.
        /// </summary>
        /// <value>The calibartion video path.</value>
        public string CalibartionVideoPath { get; set; }

        /// <summary>
        /// Gets or sets the calibartion videopath exists.
        /// </summary>
        /// <value>The calibartion videopath exists.</value>
        public bool CalibartionVideoPathExist { get; set; }
    }
}
