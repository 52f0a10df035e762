// Stand-in for the maker's update web service (its server is not to be had here). It answers the
// six SOAP operations UpdateManager's client calls, listening on localhost only, from a folder:
//   <folder>/<branch>/setup/<version>/setup.zip        installer package of each program version
//   <folder>/<branch>/setup/<version>/<language>.txt   that version's description
//   <folder>/<branch>/firmware/<date>.zip              firmware package released on that date
//   <folder>/<branch>/firmware/<date>.<language>.txt   that release's description
// and serves those files under /files/. Usage: UpdateService.exe <folder> <port>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace UpdateService
{
    internal static class Program
    {
        private const string ContractNamespace = "urn:UpdateManagerClientService";

        private static string _folder;
        private static string _baseUri;

        private static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.WriteLine("Usage: UpdateService.exe <folder> <port>");
                return;
            }

            _folder = Path.GetFullPath(args[0]);
            _baseUri = $"http://localhost:{int.Parse(args[1])}/";
            var listener = new HttpListener();
            listener.Prefixes.Add(_baseUri);
            listener.Prefixes.Add($"http://127.0.0.1:{int.Parse(args[1])}/");
            listener.Start();
            Console.WriteLine($"Listening on {_baseUri}, serving {_folder}");

            while (true)
            {
                var context = listener.GetContext();
                try
                {
                    if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath.StartsWith("/files/"))
                        ServeFile(context);
                    else
                        Answer(context);
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void ServeFile(HttpListenerContext context)
        {
            var path = Path.GetFullPath(Path.Combine(_folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.Substring("/files/".Length))));
            if (!path.StartsWith(_folder + Path.DirectorySeparatorChar) || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }

            var content = File.ReadAllBytes(path);
            context.Response.ContentType = "application/octet-stream";
            context.Response.OutputStream.Write(content, 0, content.Length);
        }

        private static void Answer(HttpListenerContext context)
        {
            XElement operation;
            using (var reader = new StreamReader(context.Request.InputStream))
            {
                operation = XDocument.Parse(reader.ReadToEnd()).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            }

            string Argument(string name) => operation.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? string.Empty;
            var branch = Path.Combine(_folder, Plain(Argument("package")));

            string result;
            switch (operation.Name.LocalName)
            {
                case "getVersion":
                    result = NewestVersion(branch) ?? string.Empty;
                    break;
                case "getVersionDescription":
                    result = Read(Path.Combine(branch, "setup", Plain(Argument("version")), Plain(Argument("language")) + ".txt"));
                    break;
                case "getFileUri":
                    var version = NewestVersion(branch);
                    result = version == null ? string.Empty : FileUri(Path.Combine(branch, "setup", version, "setup.zip"));
                    break;
                case "getFirmwareReleaseDates":
                    var dates = Directory.Exists(Path.Combine(branch, "firmware"))
                        ? Directory.GetFiles(Path.Combine(branch, "firmware"), "*.zip").Select(Path.GetFileNameWithoutExtension).OrderBy(d => d, StringComparer.Ordinal)
                        : Enumerable.Empty<string>();
                    result = "[" + string.Join(",", dates.Select(d => "\"" + d + "\"")) + "]";
                    break;
                case "getFirmwareReleaseDescription":
                    result = Read(Path.Combine(branch, "firmware", Plain(Argument("version")) + "." + Plain(Argument("language")) + ".txt"));
                    break;
                case "getFirmwareReleaseFileUri":
                    result = FileUri(Path.Combine(branch, "firmware", Plain(Argument("version")) + ".zip"));
                    break;
                default:
                    context.Response.StatusCode = 400;
                    return;
            }

            var envelope = new XElement(XName.Get("Envelope", "http://schemas.xmlsoap.org/soap/envelope/"),
                new XElement(XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/"),
                    new XElement(XName.Get(operation.Name.LocalName + "Response", ContractNamespace),
                        new XElement("return", result))));
            var body = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        /// <summary>The newest version folder of a branch's installers, compared as versions.</summary>
        private static string NewestVersion(string branch)
        {
            var setups = Path.Combine(branch, "setup");
            return Directory.Exists(setups)
                ? Directory.GetDirectories(setups).Select(Path.GetFileName).Where(v => Version.TryParse(v, out _)).OrderBy(Version.Parse).LastOrDefault()
                : null;
        }

        private static string FileUri(string path)
        {
            return File.Exists(path) ? _baseUri + "files/" + path.Substring(_folder.Length + 1).Replace(Path.DirectorySeparatorChar, '/') : string.Empty;
        }

        private static string Read(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
        }

        /// <summary>A request value used as one file name, so it cannot leave the folder.</summary>
        private static string Plain(string value)
        {
            return Path.GetFileName(value);
        }
    }
}
