using System;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UpdateManager.Helper
{
    /// <summary>
    /// Class OnlineStatusHelper.
    /// </summary>
    class OnlineStatusHelper
    {
        private string _url;

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>The URL.</value>
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is online.
        /// </summary>
        /// <value><c>true</c> if this instance is online; otherwise, <c>false</c>.</value>
        public Task<bool> IsOnline => CheckConnection(_url);

        /// <summary>
        /// Gets a value indicating whether this instance has URL.
        /// </summary>
        /// <value><c>true</c> if this instance has URL; otherwise, <c>false</c>.</value>
        public bool HasUrl { get; private set; }
       

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineStatusHelper"/> class.
        /// </summary>
        public OnlineStatusHelper()
        {
            // Each read of IsOnline sends a new request to this default URL.
            _url = "http://www.vendor-site.example";
        }

        /// <summary>
        /// Checks the connection.
        /// </summary>
        /// <param name="URL">The URL.</param>
        /// <returns><c>true</c> if connection available, <c>false</c> otherwise</returns>
        public async Task<bool> CheckConnection(string URL)
        {
            // A null or empty URL returns false without any request and sets HasUrl to false.
            if (!string.IsNullOrEmpty(URL))
            {
                HasUrl = true;
                try
                {
                    var httpClient = new HttpClient();
                    // A HEAD request checks reachability without downloading a body.
                    HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Head, new Uri(URL));
                    var response = await httpClient.SendAsync(request);
                    // Only a final status of 200 counts as online. Any other status returns false.
                    return response?.StatusCode == HttpStatusCode.OK? true : false;
                }
                catch
                {
                    // Any exception, including an invalid URI, DNS failure or timeout, is reported
                    // as offline.
                    return false;
                }
                finally
                {
                    HasUrl = true;
                }
            }
            HasUrl = false;
            return false;
        }
    }
}
