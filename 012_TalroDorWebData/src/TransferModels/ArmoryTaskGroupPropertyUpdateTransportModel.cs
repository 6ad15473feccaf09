/*
 * One changed property of an equipment group. A flag names the property, and the new value is
 * untyped. Unlike the device version, it keeps no old value.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskGroupPropertyUpdateTransportModel
    {
        public ArmoryTaskGroupPropertyUpdateTransportModel() { }

        public ArmoryTaskGroupPropertyUpdateTransportModel(object newValue, ArmoryDeviceGroupPropertyChangedFlag propertyChangedFlag)
        {
            PropertyChangedFlag = propertyChangedFlag;
            NewValue = newValue;
        }

        public ArmoryDeviceGroupPropertyChangedFlag PropertyChangedFlag { get; set; }
        /// <summary>
        /// Typed as object, so the runtime type after deserialization depends on the serializer
        /// settings.
        /// </summary>
        public object NewValue { get; set; }
    }
}
