using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Data;
using UpdateManager.Properties;
using UpdateManager.Services.Devices;

namespace UpdateManager.Models
{
    /// <summary>
    /// Finds the guides of each device in the guides folder of a language, named as the summary
    /// page reads them: &lt;device&gt;_Calibration.pdf, &lt;device&gt;_Final_Steps_After_Update.pdf and
    /// &lt;device&gt;_Calibration_Video.txt, which holds the video's address.
    /// </summary>
    public class GuidanceModel
    {
        private readonly string _guidesDirectory;

        [PreferredConstructor]
        public GuidanceModel()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.WorkingDirCompany, Resources.WorkingDirApplication, "guides"))
        {
        }

        public GuidanceModel(string guidesDirectory)
        {
            _guidesDirectory = guidesDirectory;
        }

        /// <summary>
        /// One container for each device that has a guide in the language; devices without any
        /// are left out.
        /// </summary>
        public IEnumerable<DeviceGuidanceContainer> GetDeviceGuidances(IEnumerable<IDevice<IDeviceComponent>> devices, string language)
        {
            var folder = Path.Combine(_guidesDirectory, language);
            foreach (var device in devices)
            {
                var calibration = Path.Combine(folder, device.Name + "_Calibration.pdf");
                var lastSteps = Path.Combine(folder, device.Name + "_Final_Steps_After_Update.pdf");
                var video = Path.Combine(folder, device.Name + "_Calibration_Video.txt");

                var guidance = new DeviceGuidanceContainer
                {
                    Name = Resources.ResourceManager.GetString(device.Name) ?? device.Name,
                    DeviceName = device.Name,
                    DeviceImage = device.Image,
                    CalibartionDocumentPath = calibration,
                    CalibartionDocumentExist = File.Exists(calibration),
                    LastStepsDocumentPath = lastSteps,
                    LastStepsDocumentExist = File.Exists(lastSteps),
                    CalibartionVideoPath = File.Exists(video) ? File.ReadAllText(video).Trim() : null,
                };
                guidance.CalibartionVideoPathExist = !string.IsNullOrEmpty(guidance.CalibartionVideoPath);

                if (guidance.CalibartionDocumentExist || guidance.LastStepsDocumentExist || guidance.CalibartionVideoPathExist)
                    yield return guidance;
            }
        }
    }
}
