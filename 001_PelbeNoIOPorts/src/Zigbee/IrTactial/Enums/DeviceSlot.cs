/*
 * Int slots 0 to 4: three guns, then the helmet, then StressX.
 */
using System;

namespace PelbeNo.IO.Ports.Zigbee.IrTactial.Enums
{
    public enum DeviceSlot : Int32
    {
        Gun0 = 0,
        Gun1 = 1,
        Gun2 = 2,
        Helmet = 3,
        StressX = 4
    }
}
