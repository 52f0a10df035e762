namespace UpdateManager.Helper
{
    /// <summary>
    /// The disk detail helper allows to get detail information like ProductId, Serial of a given drive
    /// </summary>
    public class DiskDetailHelper
    {

        /// <summary>
        /// The class has no members, and constructing it has no effect.
        /// </summary>
        public DiskDetailHelper()
        {

        }
    }
}
