/*
 * Runs the wkhtmltopdf executable as a child process to turn a document's URL into a PDF file. The
 * bytes then go to a file, a stream or a callback, as the PdfOutput names. Settings come from the
 * shared static Environment, so a change there affects every later conversion in the process.
 * Failures surface as PdfConvertException, and timeouts as its timeout subclass.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Codaxy.WkHtmlToPdf
{
    public class PdfConvertException : Exception
    {
        public PdfConvertException(string msg) : base(msg) { }
    }

    public class PdfConvertTimeoutException : PdfConvertException
    {
        public PdfConvertTimeoutException()
			: base("HTML to PDF conversion process has not finished in the given period.") { }
    }

    public class PdfOutput
    {
        public string OutputFilePath { get; set; }

        public Stream OutputStream { get; set; }

        public Action<PdfDocument, byte[]> OutputCallback { get; set; }
    }

    public class PdfConvertEnvironment
    {
        public string TempFolderPath { get; set; }

        public string WkHtmlToPdfPath { get; set; }

        public int Timeout { get; set; }

        public bool Debug { get; set; }
    }

    /// <summary>
    /// Runs wkhtmltopdf on a document's URL and hands the PDF to the given output.
    /// </summary>
    public static class PdfConvert
    {
        public static PdfConvertEnvironment Environment { get; } = new PdfConvertEnvironment
        {
            TempFolderPath = Path.GetTempPath(),
            WkHtmlToPdfPath = "wkhtmltopdf",
            Timeout = 60000
        };

        public static void ConvertHtmlToPdf(PdfDocument document, PdfOutput output)
        {
            // With no target file, the PDF goes to a fresh GUID-named file in the temp folder,
            // which is deleted once it has been read below.
            var outputPath = output.OutputFilePath ?? Path.Combine(Environment.TempFolderPath, Guid.NewGuid() + ".pdf");
            var startInfo = new ProcessStartInfo(Environment.WkHtmlToPdfPath, string.Format("-q \"{0}\" \"{1}\"", document.Url, outputPath))
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(startInfo))
            {
                // Standard error is read asynchronously before the wait starts, so the error pipe
                // cannot fill up and stall the process while WaitForExit blocks.
                var error = process.StandardError.ReadToEndAsync();
                // Timeout is in milliseconds, so the default of 60000 allows one minute.
                if (!process.WaitForExit(Environment.Timeout))
                {
                    process.Kill();
                    throw new PdfConvertTimeoutException();
                }
                // A zero exit code is not enough on its own; the output file must also exist.
                // error.Result waits for the captured stderr text.
                if (process.ExitCode != 0 || !File.Exists(outputPath))
                    throw new PdfConvertException(string.Format("wkhtmltopdf exited with code {0}: {1}", process.ExitCode, error.Result));
            }
            // With only a file path set, the PDF stays on disk and nothing is read back.
            if (output.OutputStream == null && output.OutputCallback == null)
                return;
            var bytes = File.ReadAllBytes(outputPath);
            if (output.OutputFilePath == null)
                File.Delete(outputPath);
            output.OutputStream?.Write(bytes, 0, bytes.Length);
            output.OutputCallback?.Invoke(document, bytes);
        }
    }
}
