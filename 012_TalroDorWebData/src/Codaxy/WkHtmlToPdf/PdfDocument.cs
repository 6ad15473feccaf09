namespace Codaxy.WkHtmlToPdf
{
    /// <summary>
    /// The page that PdfConvert renders to PDF.
    /// </summary>
    public class PdfDocument
    {
        public string Url { get; set; }
    }
}
