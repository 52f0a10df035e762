using System.Threading.Tasks;
using UpdateManager.Helper;

namespace UpdateManager.Models
{
    /// <summary>
    /// Checks whether a guide's online address can be reached.
    /// </summary>
    public class SummaryComponentUpdateModel
    {
        public Task<bool> CheckUrlInternetConnection(string url)
        {
            return new OnlineStatusHelper().CheckConnection(url);
        }
    }
}
