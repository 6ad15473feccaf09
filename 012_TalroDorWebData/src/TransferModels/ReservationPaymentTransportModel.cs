/*
 * Payment summary for a reserved session: session, date, group, costs, quantity and user.
 */
using System;

namespace TalroDor.Web.Data.TransferModels;

public class ReservationPaymentTransportModel
{
    public ReservationPaymentTransportModel()
    {
        
    }

    /// <summary>
    /// Copy constructor that duplicates each of the seven properties from another instance.
    /// </summary>
    public ReservationPaymentTransportModel(ReservationPaymentTransportModel model)
    {
        FacilitySessionId = model.FacilitySessionId;
        FacilitySessionDateTime = model.FacilitySessionDateTime;
        GroupName = model.GroupName;
        TotalCost = model.TotalCost;
        RemainingCost = model.RemainingCost;
        Quantity = model.Quantity;
        UserId = model.UserId;
    }

    public Guid FacilitySessionId { get; set; }
    public DateTime FacilitySessionDateTime { get; set; }
    public string GroupName { get; set; }
    public decimal TotalCost { get; set; }
    public double RemainingCost { get; set; }
    public int Quantity { get; set; }
    public int UserId { get; set; }
}
