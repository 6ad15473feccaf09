/*
 * Builds PDF mail attachments for a gift card or an order receipt by rendering the matching page
 * of the gift card website through PdfConvert. Each public method forms the page URL and a file
 * name. GeneratePdfAttachment renders into a temp file and returns an Attachment that reads from
 * it.
 */
using Codaxy.WkHtmlToPdf;
using TalroDor.Web.Data.Models;
using System;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Text.RegularExpressions;

namespace TalroDor.Web.UserPortal.Helpers
{
    public static class EmailAttachmentHelper
    {
        public static Attachment GenerateGiftCardAttachment(GiftCard giftCard)
        {
            var websiteUri = new UriBuilder("https://giftcards.example/")
            {
                Path = String.Format("/GiftCard/{0}", giftCard.Id)
            }.Uri;

            // The cast drops any fractional part, so 25.75 becomes 25.
            var value = (int)giftCard.StartingValue;
            // Keeps only ASCII letters and digits, so "A-b c" becomes "Abc". A blank name leaves
            // an empty part, as in "GiftCard50-.pdf".
            var name = string.IsNullOrWhiteSpace(giftCard.RecipientName) ? string.Empty : Regex.Replace(giftCard.RecipientName, "[^0-9a-zA-Z]+", "");
            var attachmentName = String.Format("GiftCard{0}-{1}.pdf", value, name);
            return GeneratePdfAttachment(websiteUri.AbsoluteUri, attachmentName);
        }

        public static Attachment GenerateReceiptAttachment(Order order)
        {
            var websiteUri = new UriBuilder("https://giftcards.example/")
            {
				Path = "/Receipt/" + order.Id.ToString()
            }.Uri;

			var attachmentName = string.Format("Order{0}Receipt.pdf", order.OrderNumber);
			return GeneratePdfAttachment(websiteUri.AbsoluteUri, attachmentName);
		}

		internal static Attachment GeneratePdfAttachment(string websiteUrl, string attachmentName)
		{
			var tempFileName = Path.Combine(Path.GetTempPath(), String.Format("{0}.pdf", Guid.NewGuid()));
			// Writes the shared static path, so every later PdfConvert call in the process uses
			// this executable.
			PdfConvert.Environment.WkHtmlToPdfPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"tools\wkhtmltopdf\wkhtmltopdf.exe");

			var pdfDocument = new PdfDocument { Url = websiteUrl };
			var pdfOutput = new PdfOutput { OutputFilePath = tempFileName };

			PdfConvert.ConvertHtmlToPdf(pdfDocument, pdfOutput);

			// The stream is left open for the Attachment to read, and the temp file is not deleted
			// here.
			var fileStream = new FileStream(tempFileName, System.IO.FileMode.Open);
			var contentType = new ContentType("application/pdf");

			var pdfAttachment = new Attachment(fileStream, contentType);
			pdfAttachment.Name = attachmentName;

			return pdfAttachment;
		}
	}
}
