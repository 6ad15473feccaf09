/*
 * Compares a stored Equipment with an incoming NewProductRequest and collects one property update
 * model for each value that differs. Check runs every comparison in a fixed order and reports
 * whether anything was collected; the results are then read from
 * ArmoryTaskPropertyUpdateTransportModels. The list lives for the whole instance and is never
 * cleared, so a second call to Check appends the same entries again. String fields and version
 * fields are skipped when the request leaves them blank, whereas RfidAntennaPower is compared even
 * when the new value is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.Models
{
    public class EquipmentToNewProductRequestDifferenceChecker
    {
        private readonly Equipment _equipment;
        private readonly NewProductRequest _newProductRequest;
        /// <summary>
        /// Filled only by Check; stays empty until Check has been called.
        /// </summary>
        private readonly List<ArmoryTaskPropertyUpdateTransportModel> _armoryTaskPropertyUpdateTransportModels = new List<ArmoryTaskPropertyUpdateTransportModel>();

        public EquipmentToNewProductRequestDifferenceChecker(Equipment equipment, NewProductRequest newProductRequest)
        {
            _equipment = equipment;
            _newProductRequest = newProductRequest;
        }

        /// <summary>
        /// Exposes the same list the checks add to, not a copy.
        /// </summary>
        public IEnumerable<ArmoryTaskPropertyUpdateTransportModel> ArmoryTaskPropertyUpdateTransportModels => _armoryTaskPropertyUpdateTransportModels;

        public bool Check()
        {
            // Each version is converted to a string first and then goes through the same string
            // comparison as the plain fields.
            AddTaskIfOldVersionValueChanged(_equipment.ApplicationVersion, _newProductRequest.ApplicationVersionParsed, ArmoryDevicePropertyChangedFlag.ApplicationVersion);
            AddTaskIfOldVersionValueChanged(_equipment.AudioVersion, _newProductRequest.AudioVersionParsed, ArmoryDevicePropertyChangedFlag.AudioVersion);
            AddTaskIfOldVersionValueChanged(_equipment.BootloaderVersion, _newProductRequest.BootloaderVersionParsed, ArmoryDevicePropertyChangedFlag.BootloaderVersion);
            AddTaskIfOldVersionValueChanged(_equipment.CommunicationProcessorVersion, _newProductRequest.CommunicationProcessorVersionParsed, ArmoryDevicePropertyChangedFlag.ComProcessorVersion);
            AddTaskIfOldVersionValueChanged(_equipment.GraphicsVersion, _newProductRequest.GraphicsVersionParsed, ArmoryDevicePropertyChangedFlag.GraphicsVersion);
            AddTaskIfOldValueChanged(_equipment.InfraredAddress, _newProductRequest.InfraredAddress, ArmoryDevicePropertyChangedFlag.InfraredAddress);
            AddTaskIfOldValueChanged(_equipment.MacAddress, _newProductRequest.MacAddress, ArmoryDevicePropertyChangedFlag.MacAddress);
            AddTaskIfOldValueChanged(_equipment.Rs485Address, _newProductRequest.Rs485Address, ArmoryDevicePropertyChangedFlag.Rs485);
            AddTaskIfOldValueChanged(_equipment.TippmannNumber, _newProductRequest.JallelinWorkOrder, ArmoryDevicePropertyChangedFlag.JallelinWorkOrder);
            AddTaskIfOldValueChanged(_equipment.VisibleSerialNumber, _newProductRequest.VisibleSerialNumber, ArmoryDevicePropertyChangedFlag.VisibleSerialNumber);
            AddTaskIfOldValueChanged(_equipment.WorkOrder, _newProductRequest.WorkOrder, ArmoryDevicePropertyChangedFlag.WorkOrder);
            AddTaskIfOldValueChanged(_equipment.ZigbeeAddress, _newProductRequest.ZigbeeAddress, ArmoryDevicePropertyChangedFlag.ZigbeeAddress);
            AddTaskIfOldValueChanged(_equipment.RfidAntennaPower, _newProductRequest.RfidAntennaPower, ArmoryDevicePropertyChangedFlag.RfidAntennaPower);
            CheckDeviceType();
            CheckRfidMode();

            // True when at least one property differed, for example only the MAC address.
            return _armoryTaskPropertyUpdateTransportModels.Any();
        }

        /// <summary>
        /// A null or empty new value means the request did not supply the field, so nothing is
        /// recorded. The comparison ignores case, so "AA:BB" against "aa:bb" adds no task, while an
        /// old null against a new "X" adds one.
        /// </summary>
        private void AddTaskIfOldValueChanged(string oldValue, string newValue, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (string.IsNullOrEmpty(newValue))
                return;

            if (string.Equals(oldValue, newValue, StringComparison.OrdinalIgnoreCase))
                return;

            var armoryTask = new ArmoryTaskPropertyUpdateTransportModel(oldValue, newValue, armoryDevicePropertyChangedFlag);
            _armoryTaskPropertyUpdateTransportModels.Add(armoryTask);
        }

        private void AddTaskIfOldVersionValueChanged(string oldValue, Version newValue, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            // A version with major and minor 0 and an undefined build (-1), as new Version(0, 0)
            // produces, counts as no value; 0.0.0 has build 0 and is still compared.
            if (newValue.Major == 0 && newValue.Minor == 0 && newValue.Build == -1)
                return;

            AddTaskIfOldValueChanged(oldValue, newValue.ToStringWithModifier(), armoryDevicePropertyChangedFlag);
        }

        /// <summary>
        /// Unlike the string overload, a null new value is not skipped: an old value of 10.5
        /// against a new null records a task, and two nulls record nothing.
        /// </summary>
        private void AddTaskIfOldValueChanged(double? oldValue, double? newValue, ArmoryDevicePropertyChangedFlag armoryDevicePropertyChangedFlag)
        {
            if (Nullable.Equals(oldValue, newValue))
                return;

            var armoryTask = new ArmoryTaskPropertyUpdateTransportModel(oldValue, newValue, armoryDevicePropertyChangedFlag);
            _armoryTaskPropertyUpdateTransportModels.Add(armoryTask);
        }

        private void CheckDeviceType()
        {
            // The raw string is checked for emptiness, but the parsed enum is what gets compared
            // with the stored device type.
            if (string.IsNullOrEmpty(_newProductRequest.DeviceType))
                return;

            if (_equipment.DeviceType.Equals(_newProductRequest.DeviceTypeParsed))
                return;

            var armoryTask = new ArmoryTaskPropertyUpdateTransportModel(_equipment.DeviceType, _newProductRequest.DeviceTypeParsed, ArmoryDevicePropertyChangedFlag.DeviceType);
            _armoryTaskPropertyUpdateTransportModels.Add(armoryTask);
        }

        private void CheckRfidMode()
        {
            // Works the same way as CheckDeviceType, but for the RFID mode.
            if (string.IsNullOrEmpty(_newProductRequest.RfidMode))
                return;

            if (_equipment.RfidMode.Equals(_newProductRequest.RfidModeParsed))
                return;

            var armoryTask = new ArmoryTaskPropertyUpdateTransportModel(_equipment.RfidMode, _newProductRequest.RfidModeParsed, ArmoryDevicePropertyChangedFlag.RfidMode);
            _armoryTaskPropertyUpdateTransportModels.Add(armoryTask);
        }
    }
}
