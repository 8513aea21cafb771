using System;

namespace TTCommons.Utils
{
    public static class VariableHelper
    {
        public static string ProgramFiles
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86); }
        }

        /// <summary>
        /// The 64-bit program folder; null on a 32-bit Windows.
        /// </summary>
        public static string ProgramFiles64
        {
            get { return Environment.Is64BitOperatingSystem ? Environment.GetEnvironmentVariable("ProgramW6432") : null; }
        }

        public static string AppData
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        /// <summary>
        /// Expands %NAME% variables; null stays null.
        /// </summary>
        public static string ReplaceVariables(string text)
        {
            return text == null ? null : Environment.ExpandEnvironmentVariables(text);
        }
    }
}
