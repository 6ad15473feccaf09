using System;

namespace PelbeNo.Common.Pipes
{
    internal static class PipeName
    {
        const string PipeSegment = "\\pipe\\";

        /// <summary>
        /// Callers pass the full Win32 pipe path (\\server\pipe\name); System.IO.Pipes takes the
        /// server and the bare pipe name apart.
        /// </summary>
        public static void Split(string path, out string server, out string name)
        {
            server = ".";
            name = path;
            int index = path.IndexOf(PipeSegment, StringComparison.OrdinalIgnoreCase);
            if (path.StartsWith("\\\\") && index > 2)
            {
                server = path.Substring(2, index - 2);
                name = path.Substring(index + PipeSegment.Length);
            }
        }
    }
}
