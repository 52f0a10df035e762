using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using UpdateManager.Properties;

namespace UpdateManager.Models
{
    /// <summary>
    /// Remote support and the version details of the installed firmware packages, read from the
    /// firmware log the update manager writes per language ("date;description;" a line, newest
    /// first).
    /// </summary>
    public class SupportAndContactModel
    {
        private const string RemoteSupportUrl = "https://www.vendor.example/remote-support";

        private readonly string _firmwareDirectory;

        [PreferredConstructor]
        public SupportAndContactModel()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Resources.WorkingDirCompany, Resources.WorkingDirApplication, "firmware"))
        {
        }

        public SupportAndContactModel(string firmwareDirectory)
        {
            _firmwareDirectory = firmwareDirectory;
        }

        public void StartRemoteSupport()
        {
            Process.Start(RemoteSupportUrl);
        }

        /// <summary>
        /// The firmware packages of the log in the UI language, one "date: description" a line;
        /// empty when there is no log.
        /// </summary>
        public Task<string> GetVersionDetails()
        {
            var culture = CultureInfo.CurrentUICulture.Name;
            return Task.Run(() =>
            {
                var log = Path.Combine(_firmwareDirectory, culture + ".txt");
                if (!File.Exists(log))
                    return string.Empty;

                return string.Join(Environment.NewLine, File.ReadAllLines(log)
                    .Select(line => line.Split(';'))
                    .Where(fields => fields.Length >= 2 && fields[0].Length > 0)
                    .Select(fields => $"{fields[0]}: {fields[1]}"));
            });
        }
    }
}
