/*
 * Builds the HTML bodies of three gift-card emails: a receipt for the purchaser, a gift notice for
 * the recipient, and a notice with the card's value, mailing address and purchaser email. The
 * first two collect plain lines in a StringBuilder and then turn every line break into an HTML
 * break. The third is one interpolated HTML block. Each method reads only the GiftCard passed in
 * and shares no state with the others. Values a buyer typed in are HTML-encoded before they enter
 * the markup, while the fixed text and links are written as raw HTML.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.Net;
using System.Text;

namespace TalroDor.Web.Data.Helpers
{
    public static class EmailHtmlHelper
    {
        /// <summary>
        /// Gives the purchaser's receipt. The greeting and sign-off are the same for every card,
        /// and the middle paragraph depends on DeliveryType. The result is one HTML string with
        /// "&lt;br /&gt;" in place of line breaks, ready for an email body.
        /// </summary>
        public static string GetReceiptBody(GiftCard giftCard)
        {
            var sb = new StringBuilder();

            // WebUtility.HtmlEncode turns characters such as < and & into entities, so a name like
            // "A<B" shows as text and cannot add tags to the email.
            sb.AppendLine($"Hello {WebUtility.HtmlEncode(giftCard.PurchaserName)},");
            sb.AppendLine();
            sb.AppendLine("Thanks for your purchase! Everything has been accepted, your order is complete! If you have any questions or concerns, please call 555.010.0100.");
            sb.AppendLine();

            // Only Email, SnailMail and Print are handled. Any other DeliveryType value throws
            // ArgumentOutOfRangeException, so no partial body is returned.
            switch (giftCard.DeliveryType)
            {
                case GiftCardDeliveryType.Email:
                    // The :C format uses the current thread culture's currency, so a StartingValue
                    // of 25 prints as "$25.00" under en-US but differently under other cultures.
                    sb.AppendLine($"Whats next? The {giftCard.StartingValue:C} talroDor Gift Card you have purchased has been delivered to {WebUtility.HtmlEncode(giftCard.DeliveryEmail)}.");
                    sb.AppendLine("The gift card is ready for immediate use and is accepted at talroDor <a href='http://north.arena.example'>Solrotra</a>, <a href='http://west.arena.example'>Madison</a> and <a href='http://south.arena.example'>Chicago</a>!");
                    break;
                case GiftCardDeliveryType.SnailMail:
                    sb.AppendLine($"Whats next? The {giftCard.StartingValue:C} talroDor Gift Card you have purchased will be delivered by USPS to the following address:");
                    sb.AppendLine();
                    // The ?? "" turns a null name or first line into an empty line, so the address
                    // block keeps its shape.
                    sb.AppendLine(WebUtility.HtmlEncode(giftCard.DeliveryAddressName ?? ""));
                    sb.AppendLine(WebUtility.HtmlEncode(giftCard.DeliveryAddressLine1 ?? ""));
                    // The second address line is written only when it holds non-whitespace text.
                    // Without this check an empty line would appear in the middle of the address.
                    if (!string.IsNullOrWhiteSpace(giftCard.DeliveryAddressLine2))
                    {
                        sb.AppendLine(WebUtility.HtmlEncode(giftCard.DeliveryAddressLine2 ?? ""));
                    }
                    // Gives a line shaped like "City, State Zip". A null part is encoded to
                    // nothing, which leaves the comma and space around it.
                    sb.AppendLine($"{WebUtility.HtmlEncode(giftCard.DeliveryCity)}, {WebUtility.HtmlEncode(giftCard.DeliveryState)} {WebUtility.HtmlEncode(giftCard.DeliveryZipCode)}");
                    sb.AppendLine();
                    sb.AppendLine("Delivery usually takes place within 2 to 5 days. Once the card arrives, it will be ready for immediate use at talroDor <a href='http://north.arena.example'>Solrotra</a>, <a href='http://west.arena.example'>Madison</a> and <a href='http://south.arena.example'>Chicago</a>");
                    break;
                case GiftCardDeliveryType.Print:
                    sb.AppendLine($"Whats next? The {giftCard.StartingValue:C} talroDor Gift Card you have purchased is attached to THIS email.");
                    sb.AppendLine("Download the attached file and print it out or email to whomever you like.");
                    sb.AppendLine($"The attached file contains your gift card redemption code. Please share with caution, the attached code has <span style='font-weight: bold;'>{giftCard.StartingValue:C}</span> cash value!");
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            sb.AppendLine();
            sb.AppendLine("Have a great day,");
            sb.AppendLine("-talroDor Team");

            // This must stay the last step before returning. Each AppendLine above ended with
            // Environment.NewLine, so each ends as "<br />" and each empty AppendLine becomes a
            // blank line. A newline inside an encoded field value is turned into a break as well.
            sb.Replace(Environment.NewLine, "<br />");

            return sb.ToString();
        }

        /// <summary>
        /// Gives the email to the gift's recipient. It is built the same way as the receipt, with
        /// line breaks turned into HTML breaks at the end.
        /// </summary>
        public static string GetReceipientBody(GiftCard giftCard)
        {
            var sb = new StringBuilder();

            sb.AppendLine($"Hello {WebUtility.HtmlEncode(giftCard.RecipientName)},");
            sb.AppendLine();
            // A message that is null, empty or only whitespace counts as no message, and the
            // shorter "wanted you to have a gift" line is used instead.
            if (!string.IsNullOrWhiteSpace(giftCard.PurchaserMessage))
            {
                sb.AppendLine($"{WebUtility.HtmlEncode(giftCard.PurchaserName)} has special message for you!");
                sb.AppendLine();
                sb.AppendLine($"<span style='font-weight: bold'>{WebUtility.HtmlEncode(giftCard.PurchaserMessage)}</span>");
            }
            else
            {
                sb.AppendLine($"{WebUtility.HtmlEncode(giftCard.PurchaserName)} wanted you to have a gift!");
            }
            sb.AppendLine();
            sb.AppendLine($"Attached to this email you will find a printable gift card for <span style='font-weight: bold'>{giftCard.StartingValue:C}</span>! It can only be used at <a href='https://www.arena-north.example'>talroDor Solrotra</a>.");
            sb.AppendLine();
            sb.AppendLine("If you are new to talroDor, check out the <a href='https://social.example/arena-north/'>Facebook</a> and <a href='https://video.example/channel/arena-north'>YouTube</a> pages!");
            sb.AppendLine();
            sb.AppendLine("Your gift card is valid in store, online and over the phone. Please use the gift card number in the attached document when prompted.");
            sb.AppendLine();
            sb.AppendLine("Have a great day,");
            sb.AppendLine("-talroDor Team");

            sb.Replace(Environment.NewLine, "<br />");

            return sb.ToString();
        }

        /// <summary>
        /// Returns an HTML notice with the card value, recipient name, address and purchaser email.
        /// No line-break replacement is done because the text is already markup, and its
        /// indentation whitespace is collapsed by HTML rendering.
        /// </summary>
        public static string GetSnailMailBody(GiftCard giftCard)
        {
            var sb = $@"<h2>NEW USPS GIFTCARD REQUEST</h2>
                    <p><strong>Value</strong> {giftCard.StartingValue:C}</p>
                    <div style=""display:flex;align-items:baseline;"">
                        <div>
                            <strong>Address</strong>
                        </div>
                        <div>
                            {WebUtility.HtmlEncode(giftCard.RecipientName)}<br />
                            {WebUtility.HtmlEncode(giftCard.DeliveryAddressLine1)}<br />
                            {(giftCard.DeliveryAddressLine2 == null ? "" : WebUtility.HtmlEncode(giftCard.DeliveryAddressLine2) + "<br/>")}
                            {WebUtility.HtmlEncode(giftCard.DeliveryCity)}, {WebUtility.HtmlEncode(giftCard.DeliveryState)} {WebUtility.HtmlEncode(giftCard.DeliveryZipCode)}
                        </div>
                    </div>  
                    <p><strong>Purchaser Email</strong> {WebUtility.HtmlEncode(giftCard.PurchaserEmail)}</p>
                ";

            return sb;
        }
    }
}
