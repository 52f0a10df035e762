namespace UpdateManager.Data
{
    /// <summary>
    /// The DataAdapterMetadata is a wrapper class for all important
    /// device informations and metadata that should transmited to an
    /// data adapter such as USB, RS232.
    /// </summary>
    public class DataAdapterMetadata
    {
        private string _targetDrive;
        public string TargetDrive
        {
            get { return _targetDrive; }
            set 
            { 
                _targetDrive = value;
                if (_targetDrive != null)
                {
                    // Backslashes and dots are removed, so @"\\.\E:" becomes "E:".
                    // DataAdapterFactory accepts only drive strings of at most two characters.
                    _targetDrive = _targetDrive.Replace(@"\", "");
                    _targetDrive = _targetDrive.Replace(".", "");
                }
            }
        }
    }
}
