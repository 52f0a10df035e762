using System;
using System.IO;

namespace UpdateManager.Helper
{
    /// <summary>
    /// Helper class for directory operations
    /// </summary>
    public static class DirectoryHelper
    {
        /// <summary>
        /// Create directory if not exist and run an action.
        /// </summary>
        /// <typeparam name="T">The type of result</typeparam>
        /// <param name="path">The path.</param>
        /// <param name="action">The action.</param>
        /// <returns>Returns an generic value.</returns>
        public static T CreateIfNotExist<T>(string path, Func<T> action)
        {
            // action runs whether or not the directory already existed.
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return action.Invoke();
        }

        /// <summary>
        /// Create directory if not exist and run an action. If directory not exist then the fallback will be executed.
        /// </summary>
        /// <typeparam name="T">The generic as result</typeparam>
        /// <param name="path">The path to operate with.</param>
        /// <param name="action">The action function to be run.</param>
        /// <param name="fallback">The fallback action to run if the directory not exist.</param>
        /// <returns>The object of action function</returns>
        public static T CreateIfNotExist<T>(string path, Func<T> action, Action fallback)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
                // fallback runs only when the directory was just created, and always before
                // action.
                fallback.Invoke();
            }

            return action.Invoke();
        }
    }
}
