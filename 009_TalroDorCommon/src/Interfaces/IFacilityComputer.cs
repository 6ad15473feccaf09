/*
 * A computer belonging to a facility. It holds MAC and Zigbee addresses, the attached printer and
 * EMV reader, and the payment gateway and currency it uses.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IFacilityComputer
    {
        Guid Id { get; set; }

        Guid FacilityId { get; set; }

        string Name { get; set; }

        string MacAddress { get; set; }

        short ZigbeeAddress { get; set; }

        string ConnectedPrinterName { get; set; }

        Enums.GatewayPaymentSource GatewayPaymentSource { get; set; }

        Enums.CurrencyType CurrencyType { get; set; }

        string ConnectedEmvReaderAddress { get; set; }
    }
}
