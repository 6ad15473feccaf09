/*
 * Registers a device's location on the server. The first constructor keeps the given device and
 * its id. The restore constructor checks the task type and device id, then looks the device up by
 * id and facility. Execute sends the device's fields with OccurredOn. On success it saves the
 * returned group and device locally and publishes a synchronize event carrying both. It returns
 * false only when the server reports failure.
 */
using System;
using System.Threading.Tasks;
using TalroDor.Windows.ViewModels.EventArguments;
using PelbeNo.Common;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.Data.TransferModels;

namespace TalroDor.Windows.ViewModels.Helpers
{
    public class ArmoryDeviceLocationAddTask : ArmoryDeviceTaskBase
    {
        private readonly IArmoryDevice _device;

        public ArmoryDeviceLocationAddTask(IArmoryDevice armoryDevice, Guid facilityId)
            : base(ArmoryTaskType.RegisterLocation, facilityId)
        {
            _device = armoryDevice;
            ArmoryDeviceId = armoryDevice.Id;
        }

        public ArmoryDeviceLocationAddTask(IArmoryTask task)
            : base(task)
        {
            if (TaskType != ArmoryTaskType.RegisterLocation || ArmoryDeviceId == null)
            {
                throw new InvalidOperationException();
            }

            // This lookup can give null if the device no longer exists locally, and Execute
            // handles that case.
            _device = ArmoryService.GetArmoryDevice(ArmoryDeviceId.Value, FacilityId);
        }

        public override async Task<bool> Execute()
        {
            if (_device == null)
            {
                // With no device there is nothing to send, so the task reports success without
                // calling the server.
                return true;
            }

            // The argument order must match the transport model's constructor parameters.
            var armoryTaskModel = new ArmoryTaskAddLocationTransportModel(_device.ArmoryDeviceGroupId, _device.DeviceName, _device.ApplicationVersion, _device.BootloaderVersion, _device.GraphicsVersion, _device.AudioVersion, _device.CommunicationProcessorVersion, _device.DeviceType, _device.InfraredAddress, _device.ZigbeeAddress, _device.ZigbeeChannel, _device.RfidAddress, _device.MacAddress, _device.Rs485Address, OccurredOn, _device.Mileage);
            var response = await WebApiService.ArmoryTaskAddLocation(armoryTaskModel);
            if (!response.Success)
            {
                return false;
            }

            var armoryDeviceGroup = ArmoryDeviceGroupFactory.From(response.EquipmentGroup);
            ArmoryService.SaveArmoryDeviceGroup(armoryDeviceGroup);

            // The local device id is passed alongside the server's equipment data.
            var armoryDevice = ArmoryDeviceFactory.From(response.Equipment, _device.Id);
            ArmoryService.SaveArmoryDevice(armoryDevice, false);

            var eventHub = Container.GetObject<IEventHub>();
            // The event is built from the group and device just saved, so listeners see the stored
            // state.
            var syncEvent = ArmorySynchronizeOccurredEventArgs.CreateForGroupAndDeviceAddOrUpdate(this, armoryDeviceGroup, armoryDevice);
            eventHub.Publish(syncEvent);

            return true;
        }
    }
}
