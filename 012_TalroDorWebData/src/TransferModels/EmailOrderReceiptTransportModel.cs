/*
 * Names the order whose receipt goes to an email address.
 */
using System;

namespace TalroDor.Web.Data.TransferModels
{
	public class EmailOrderReceiptTransportModel
	{
		public string EmailAddress { get; set; }
		public Guid OrderId { get; set; }
	}
}
