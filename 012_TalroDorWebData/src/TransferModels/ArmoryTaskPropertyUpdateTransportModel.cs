/*
 * One changed device property, holding its old and new values as untyped objects and a flag naming
 * the property. It also derives a readable message and null-preserving string forms of both
 * values.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskPropertyUpdateTransportModel
    {
        public ArmoryTaskPropertyUpdateTransportModel() { }

        public ArmoryTaskPropertyUpdateTransportModel(object oldValue, object newValue, ArmoryDevicePropertyChangedFlag propertyChangedFlag)
        {
            PropertyChangedFlag = propertyChangedFlag;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string Message
        {
            // Built on each read. string.Format turns a null value into an empty string and the
            // flag into its enum text. So old null and new 7 give "Updated <flag> property from ''
            // to '7'."
            get { return string.Format("Updated {0} property from '{1}' to '{2}'.", PropertyChangedFlag, OldValue, NewValue); }
        }

        public object NewValue { get; set; }

        public string NewValueToString
        {
            // Returns null, not "", when NewValue is null, unlike Message above.
            get { return (NewValue != null) ? NewValue.ToString() : null; }
        }

        public object OldValue { get; set; }

        public string OldValueToString
        {
            // Returns null, not "", when OldValue is null.
            get { return (OldValue != null) ? OldValue.ToString() : null; }
        }

        public ArmoryDevicePropertyChangedFlag PropertyChangedFlag { get; set; }
    }
}
