/*
 * Checks for, and strips, characters that the platform reports as invalid in paths or file names,
 * and combines path parts into a local path. Each regex is built once from the escaped characters
 * of Path.GetInvalidPathChars or Path.GetInvalidFileNameChars and is compiled.
 */
using System.IO;
using System.Text.RegularExpressions;

namespace PelbeNo.Common.Utility
{
    using System;

    public static class PathValidation
    {
        /// <summary>
        /// An anchored class with +, so the whole string must be free of invalid characters and an
        /// empty string fails.
        /// </summary>
        private static readonly string PathValidatorExpression = @"^[^" + string.Join("", Array.ConvertAll(Path.GetInvalidPathChars(), x => Regex.Escape(x.ToString()))) + @"]+$";
        private static readonly Regex PathValidator = new Regex(PathValidatorExpression, RegexOptions.Compiled);

        private static readonly string FileNameValidatorExpression = @"^[^" + string.Join("", Array.ConvertAll(Path.GetInvalidFileNameChars(), x => Regex.Escape(x.ToString()))) + @"]+$";
        private static readonly Regex FileNameValidator = new Regex(FileNameValidatorExpression, RegexOptions.Compiled);

        /// <summary>
        /// An unanchored single-character class, so Replace removes each invalid character wherever
        /// it occurs.
        /// </summary>
        private static readonly string PathCleanerExpression = @"[" + string.Join("", Array.ConvertAll(Path.GetInvalidPathChars(), x => Regex.Escape(x.ToString()))) + @"]";
        private static readonly Regex PathCleaner = new Regex(PathCleanerExpression, RegexOptions.Compiled);

        private static readonly string FileNameCleanerExpression = @"[" + string.Join("", Array.ConvertAll(Path.GetInvalidFileNameChars(), x => Regex.Escape(x.ToString()))) + @"]";
        private static readonly Regex FileNameCleaner = new Regex(FileNameCleanerExpression, RegexOptions.Compiled);

        public static bool ValidatePath(string path)
        {
            return PathValidator.IsMatch(path);
        }

        public static bool ValidateFileName(string fileName)
        {
            return FileNameValidator.IsMatch(fileName);
        }

        public static string CleanPath(string path)
        {
            return PathCleaner.Replace(path, "");
        }

        public static string CleanFileName(string fileName)
        {
            return FileNameCleaner.Replace(fileName, "");
        }

        /// <summary>
        /// Uri needs an absolute path here, so relative parts throw UriFormatException. LocalPath
        /// turns the Uri back into a platform path with escapes decoded; UpdateAction uses this to
        /// place actions in its Actions folder.
        /// </summary>
        public static string CombineAndGetLocalPath(params string[] paths)
        {
            return new Uri(Path.Combine(paths)).LocalPath;
        }
    }
}
