namespace InverterConfig.UI
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using Constants;
    using log4net;

    /// <summary>
    /// Each check adds its own message to the container on failure. On success it removes only that
    /// same message, so messages from other checks on the same property stay.
    /// </summary>
    public class PathsValidator
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ErrorContainer errorContainer;

        public PathsValidator(ErrorContainer errorContainer)
        {
            this.errorContainer = errorContainer;
        }

        public string ValidationCheckEmptyName(string name, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;
            if (string.IsNullOrWhiteSpace(name))
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        public string ValidationMaxName(string name, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;
            // Throws on a null name; this method has no null guard.
            if (name.Length > 255)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        public string ValidationCheckIllegalCharacters(string name, string propertyName, string errorMessage)
        {
            // Returns without touching the container, so a message this check added earlier stays
            // until a non-empty name passes.
            if (string.IsNullOrEmpty(name))
            {
                //No name, this will be caught by an other validator
                return null;
            }

            string errorMessageReturn = null;
            if (name.IndexOfAny(GenericConstants.DefaultFilenameIllegalCharacters) != -1)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        /// <summary>
        /// Despite the method name, this looks for a folder named projectName under projectPath. A
        /// blank name always passes.
        /// </summary>
        public string ValidationCheckAlreadyExistsFile(string projectName, string projectPath, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;
            //Check if the project folder does not already exist
            if (!string.IsNullOrWhiteSpace(projectName))
            {
                if (Directory.Exists(Path.Combine(projectPath, projectName)))
                {
                    errorMessageReturn = errorMessage;
                    this.errorContainer.AddError(propertyName, errorMessage);
                }
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        public string ValidateCheckPathExists(string path, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;

            // DirectoryInfo throws on a null or empty path, so callers must guard against that
            // first.
            DirectoryInfo dataDir = new DirectoryInfo(path);
            if (dataDir.Exists == false)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        /// <summary>
        /// Tests writability by creating any missing folders, writing and deleting a test file, and
        /// then removing only the folders it created. Example: "C:\a\b" splits into "C:", "a", "b",
        /// and the loop tests "C:\a", then "C:\a\b".
        /// </summary>
        public string ValidationCheckFolderWritable(string path, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;

            // Our failed flag is true until proven otherwise
            bool failed = true;
            // A relative path makes Uri throw UriFormatException, which is not caught here.
            string test = new Uri(path).LocalPath;
            string fullPath = Path.GetFullPath(test);
            var bits = fullPath.Split('\\');
            var neededCreation = new bool[bits.Length];
            // A drive part such as "C:" needs a backslash; otherwise Path.Combine would build the
            // drive-relative "C:a".
            var pathToTest = bits[0].EndsWith(":") ? bits[0] + "\\" : bits[0];

            // Only paths without a trailing backslash are tested
            if (path[path.Length - 1] != '\\')
            {
                try
                {
                    //We need to create directories if they do not exits...       
                    for (int i = 1; i < bits.Length; i++)
                    {
                        pathToTest = Path.Combine(pathToTest, bits[i]);
                        if (!Directory.Exists(pathToTest))
                        {
                            //creates if not exists, stores flags
                            Directory.CreateDirectory(pathToTest);
                            // Records which levels were created, so the cleanup below deletes only
                            // folders that did not exist before.
                            neededCreation[i] = true;
                        }
                    }

                    // Attempt to create and delete a test file in the folder. 
                    // This will raise an exception if the path is read only or access is denied. 
                    string andFile = Path.Combine(path, "DORBETEC.test");
                    using (File.Create(andFile)) { }
                    File.Delete(andFile);


                    //We need to delete directories, flags indicate what directories need to be deleted...
                    for (int i = bits.Length - 1; i >= 1; i--)
                    {
                        if (neededCreation[i] == true)
                        {
                            Directory.Delete(pathToTest);

                            int where = 0;
                            for (int j = pathToTest.Length - 1; j > 0; j--)
                            {
                                if (pathToTest[j] == '\\')
                                {
                                    where = j;
                                    break;
                                }
                            }
                            pathToTest = pathToTest.Substring(0, where);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    failed = false;
                }
            }

            // If we failed (denied access) display the message
            if (failed == false)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        /// <summary>
        /// A local drive path gives a file Uri with an empty host, which counts as loopback. A UNC
        /// path such as "\\server\share" does not.
        /// </summary>
        public string ValidataCheckIsLocalPath(string path, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;

            try
            {
                var uri = new Uri(path);
                if (uri.IsLoopback == false)
                {
                    errorMessageReturn = errorMessage;
                    this.errorContainer.AddError(propertyName, errorMessage);
                }
            }
            catch (UriFormatException ex)
            {
                Log.Warn("ValidataCheckIsLocalPath: Error occurred", ex);
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        public string ValidateCheckFilePathExists(string path, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;

            FileInfo dataDir = new FileInfo(path);
            if (dataDir.Exists == false)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        public string ValidationCheckIllegalCharactersInPath(string name, string propertyName, string errorMessage,
                                                             char[] DefaultFileLocationIllegalCharacters)
        {
            if (string.IsNullOrEmpty(name))
            {
                //No name, this will be caught by an other validator
                return null;
            }

            string errorMessageReturn = null;
            if (name.IndexOfAny(DefaultFileLocationIllegalCharacters) != -1)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        /// <summary>
        /// A folder that does not exist passes this check; existence is left to
        /// ValidateCheckPathExists.
        /// </summary>
        public string ValidationCheckPathWritable(string path, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;

            // Our failed flag is true until proven otherwise
            bool failed = true;
            var testFile = Path.Combine(path, "Access.txt");
            if (Directory.Exists(path))
            {
                try
                {
                    if (Directory.Exists(path))
                    {
                        // DeleteOnClose removes the file when the stream closes. File.Delete in
                        // the finally block does not throw if the file is already gone.
                        using (File.Create(testFile, 1, FileOptions.DeleteOnClose)) { }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    failed = false;
                }
                finally
                {
                    File.Delete(testFile);
                }
            }

            // If we failed (denied access) display the message
            if (failed == false)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }

        /// <summary>
        /// A path counts as malformed only when Uri or GetFullPath throws one of the three caught
        /// types. Other exceptions propagate.
        /// </summary>
        public string ValidationCheckPathWrongFormated(string path, string propertyName, string errorMessage)
        {
            string errorMessageReturn = null;
            try
            {
                string test = new Uri(path).LocalPath;
                string fullPath = Path.GetFullPath(test);
                var bits = fullPath.Split('\\');

                if (bits.Any(x => x == null))
                {
                    errorMessageReturn = errorMessage;
                    this.errorContainer.AddError(propertyName, errorMessage);
                }
            }
            catch (ArgumentException)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }
            catch (NotSupportedException)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }
            catch (UriFormatException)
            {
                errorMessageReturn = errorMessage;
                this.errorContainer.AddError(propertyName, errorMessage);
            }

            if (errorMessageReturn == null)
            {
                this.errorContainer.RemoveError(propertyName, errorMessage);
            }

            return errorMessageReturn;
        }       
    }
}
