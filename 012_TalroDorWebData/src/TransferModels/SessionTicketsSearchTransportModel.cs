/*
 * Search result holding a list of gift ticket results. The list starts empty rather than null.
 */
using TalroDor.Web.Data.Models;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class SessionTicketsSearchTransportModel : DatabaseOperationResult
    {
        public SessionTicketsSearchTransportModel()
        {
            SessionTickets = new List<SessionTicketSearchTransportModel>();
        }

        public List<SessionTicketSearchTransportModel> SessionTickets { get; set; }
    }
}
