/*
 * Settles which local id a device should carry and writes it back to the device over its serial
 * port. LoadLocalId reads the device's current id and asks the web API for a facility record. If
 * there is no record, it falls back to the stored barracks id and, when the device reports 0, to
 * the armory service's next id. It then updates the database object and publishes an update event
 * only if either id changed.
 */
using TalroDor.Common.EventArguments;
using TalroDor.Data.Services;
using TalroDor.Web.Data.Client;
using TalroDor.Web.Data.TransferModels;
using System;
using PelbeNo.Common;
using PelbeNo.IO.Ports.Services;
using PelbeNo.IO.Ports.UsbDevice;
using PelbeNo.IO.Ports.UsbDevice.Messages;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public sealed class ConfigurableDeviceHelper
    {
        /// <summary>
        /// Shared instance whose two id properties are overwritten by each LoadLocalId call.
        /// </summary>
        public static readonly ConfigurableDeviceHelper Instance = new ConfigurableDeviceHelper();

        private readonly IArmoryService _armoryService;
        private readonly IWebApiService _webApiService;

        private readonly IEventHub _eventHub;

        private Int16 SetLocalId { get; set; }
        private Int16 BarracksLocalId { get; set; }

        public ConfigurableDeviceHelper()
        {
            _armoryService = Container.GetObject<IArmoryService>();
            _webApiService = Container.GetObject<IWebApiService>();
            _eventHub = Container.GetObject<IEventHub>();
        }

        public async void LoadLocalId(TalroDor.Data.ArmoryDevice dbArmoryDevice, Guid facilityId, String uniqueAddress, ISerialPortService serialPortService)
        {
            ClientLocalIdResponse clientInfraredIdResponse = serialPortService.SendServerRequestLocalId();
            // With no reply from the device, nothing is written to it and no event is published.
            if (clientInfraredIdResponse == null)
            {
                return;
            }

            SetLocalId = clientInfraredIdResponse.InfraredId;
            FacilityEquipmentTransportModel facilityEquipmentTransportModel = await _webApiService.GetFacilityEquipmentLocalId(facilityId, dbArmoryDevice.DeviceType, uniqueAddress);
            if (facilityEquipmentTransportModel != null)
            {
                BarracksLocalId = facilityEquipmentTransportModel.LocalId;
            }
            else
            {
                BarracksLocalId = dbArmoryDevice.BarracksLocalId;
                if(SetLocalId == 0)
                {
                    SetLocalId = _armoryService.GetNextInfraredLocalId(facilityId);
                }
            }

            // A nonzero barracks id wins; e.g. barracks 0 and device 0 with next id 7 writes 7.
            Int16 localIdToBeUsed = BarracksLocalId == 0 ? SetLocalId : BarracksLocalId;

            AssignLocalId(localIdToBeUsed, serialPortService);

            // Compared before the stored fields are overwritten, so the event fires only when an
            // id actually changed.
            Boolean shouldPush = dbArmoryDevice.SetLocalId != localIdToBeUsed || !(dbArmoryDevice.BarracksLocalId == BarracksLocalId);
            dbArmoryDevice.SetLocalId = localIdToBeUsed;
            dbArmoryDevice.BarracksLocalId = BarracksLocalId;
            if (shouldPush)
            {
                _eventHub.Publish(new ArmoryDeviceUpdateLocalIdEventArgs(dbArmoryDevice));
            }
        }

        private void AssignLocalId(Int16 localId, ISerialPortService serialPortService)
        {
            serialPortService.SendServerWriteLocalId(localId);
        }
    }
}
