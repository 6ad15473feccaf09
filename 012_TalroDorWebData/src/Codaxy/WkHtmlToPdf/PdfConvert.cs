using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Codaxy.WkHtmlToPdf
{
    /// <summary>
    /// Base type for conversion failures; catching it also catches the timeout exception below.
    /// </summary>
    public class PdfConvertException : Exception
    {
        public PdfConvertException(string msg) : base(msg) { }
    }

    public class PdfConvertTimeoutException : PdfConvertException
    {
        public PdfConvertTimeoutException()
			: base("HTML to PDF conversion process has not finished in the given period.") { }
    }

    /// <summary>
    /// Destinations for a converted PDF; EmailAttachmentHelper sets only OutputFilePath.
    /// </summary>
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
}
