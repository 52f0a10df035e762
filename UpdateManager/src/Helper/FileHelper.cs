using System;
using System.IO;


namespace UpdateManager.Helper
{
    /// <summary>
    /// Class FileHelper.
    /// </summary>
    public class FileHelper
    {
        /// <summary>
        /// If [file not exist] [the specified file path] then create and call the 
        /// <paramref name="createFileAction"/>.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="createFileAction">The create file action.</param>
        /// <exception cref="System.ArgumentNullException">filePath;Parameter is null or contains string.Empty</exception>
        public static void CreateIfNotExist(string filePath, Action createFileAction)
        {
            // A whitespace-only path is rejected as well.
            if(string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException("filePath", "Parameter is null or contains string.Empty");

            // The parent directory is created first so createFileAction can write into it. A plain
            // file name has none and is created in the current directory.
            var directory = Path.GetDirectoryName(filePath);
            if(!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                Directory.CreateDirectory(directory);

            // createFileAction has to create the file itself. This method only decides whether to
            // call it.
            if(!File.Exists(filePath))
                createFileAction.Invoke();
        }

        /// <summary>
        /// Tries the delete.
        /// </summary>
        /// <param name="file">The file.</param>
        public static void TryDelete(string file)
        {
            try
            {
                // Failures such as a locked file or denied access are swallowed. File.Delete does
                // not treat a missing file as an error.
                File.Delete(file);
            }
            catch
            {
            }
        }
    }
}
