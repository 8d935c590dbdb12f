using System;
using System.IO;
using InverterConfig.Properties;

namespace InverterConfig.Helpers
{
    /// <summary>
    /// The folders the file dialogs and exports start in.
    /// </summary>
    public static class PathsManager
    {
        private static string errorEventFileDirectory;

        /// <summary>
        /// The folder of the last parameter export, else the user's documents.
        /// </summary>
        public static string GetParameterExportPath()
        {
            return string.IsNullOrEmpty(Settings.Default.ExportParameterPath) ? GetDocumentsPath() : Settings.Default.ExportParameterPath;
        }

        /// <summary>
        /// The folder of the last imported parameter file, else the user's documents.
        /// </summary>
        public static string GetImportParametersFileDirectory()
        {
            var lastFile = Settings.Default.DefaultImportParameterFileLocation;
            return string.IsNullOrEmpty(lastFile) ? GetDocumentsPath() : Path.GetDirectoryName(lastFile);
        }

        /// <summary>
        /// Where the error memory is written for an e-mail report.
        /// </summary>
        public static string GetErrorsExportPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// The folder the error memory was last exported to in this session, else the user's documents.
        /// </summary>
        public static string GetErrorEventFileDirectory()
        {
            return errorEventFileDirectory ?? GetDocumentsPath();
        }

        public static void SetErrorEventFielDirectory(string directory)
        {
            errorEventFileDirectory = directory;
        }

        private static string GetDocumentsPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
