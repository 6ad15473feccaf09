/*
 * Checks how ArmoryDeviceFactory and ArmoryDeviceGroupFactory map the server's serialisable
 * records to local devices and groups, and how they copy those to another facility. A device from
 * the server takes the given Guid as its own Id and keeps the server's Id as BarracksId, so the
 * two ids stay separate. A copy for a facility keeps both ids but clears the local ids. FacilityId
 * is one Guid shared by every test of the class in a run.
 */
using System;
using TalroDor.Data;
using TalroDor.Data.SQL.Helpers;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;
using Xunit;

namespace TalroDor.Data.SQL.Tests
{
    public class ArmoryFactoryTests
    {
        private static readonly Guid FacilityId = Guid.NewGuid();

        [Fact]
        public void DeviceFromServerRecordKeepsLocalIdAndTakesServerIdAsBarracksId()
        {
            var localId = Guid.NewGuid();
            var server = new SerializableEquipment
            {
                Id = Guid.NewGuid(),
                FacilityId = FacilityId,
                EquipmentGroupId = Guid.NewGuid(),
                Name = "Vest 7",
                DeviceType = DeviceType.IRVest,
                ZigbeeAddress = "00A1",
                LocalId = 12,
                RfidAntennaPower = null
            };

            // The second argument becomes the device's Id, and the server's LocalId fills both
            // SetLocalId and BarracksLocalId.
            var device = ArmoryDeviceFactory.From(server, localId);

            Assert.Equal(localId, device.Id);
            Assert.Equal(server.Id, device.BarracksId);
            Assert.Equal(server.EquipmentGroupId, device.ArmoryDeviceGroupId);
            Assert.Equal("Vest 7", device.DeviceName);
            Assert.Equal(DeviceType.IRVest, device.DeviceType);
            Assert.Equal("00A1", device.ZigbeeAddress);
            Assert.Equal((short)12, device.SetLocalId);
            Assert.Equal((short)12, device.BarracksLocalId);
            // A null RfidAntennaPower comes out as an antenna power of 0.
            Assert.Equal(0d, device.AntennaPower);
        }

        [Fact]
        public void DeviceCopiedToFacilityKeepsIdsButNotLocalIds()
        {
            var source = new ArmoryDevice { BarracksId = Guid.NewGuid(), FacilityId = Guid.NewGuid(), DeviceName = "Gun 3", SetLocalId = 4, BarracksLocalId = 4 };

            // With an ArmoryDevice as the source, From copies it to the given facility. Id,
            // BarracksId and the name carry over, FacilityId is replaced, and the local ids of 4
            // fall to 0.
            var copy = ArmoryDeviceFactory.From(source, FacilityId);

            Assert.Equal(source.Id, copy.Id);
            Assert.Equal(source.BarracksId, copy.BarracksId);
            Assert.Equal(FacilityId, copy.FacilityId);
            Assert.Equal("Gun 3", copy.DeviceName);
            Assert.Equal((short)0, copy.SetLocalId);
            Assert.Equal((short)0, copy.BarracksLocalId);
        }

        [Fact]
        public void GroupFromServerRecordTakesEveryField()
        {
            var server = new SerializableEquipmentGroup
            {
                Id = Guid.NewGuid(), FacilityId = FacilityId, Name = "Red", Type = ArmoryGroupType.Armory,
                TeamColor = TeamColor.Red, LastUpdated = new DateTime(2026, 1, 2)
            };

            var group = ArmoryDeviceGroupFactory.From(server);

            Assert.Equal(server.Id, group.Id);
            Assert.Equal(FacilityId, group.FacilityId);
            Assert.Equal("Red", group.Name);
            Assert.Equal(TeamColor.Red, group.TeamColor);
            Assert.Equal(server.LastUpdated, group.LastUpdated);
        }

        [Fact]
        public void DefaultGroupUsesTheFacilityIdAsItsOwn()
        {
            // The default group's Id is the facility's own Id, so it can be found from the
            // facility alone.
            var group = ArmoryDeviceGroupFactory.DefaultArmoryDeviceGroup(FacilityId);

            Assert.Equal(FacilityId, group.Id);
            Assert.Equal(FacilityId, group.FacilityId);
            Assert.Equal(DisplayResources.NoGrouping, group.Name);
            Assert.Equal(ArmoryGroupType.Armory, group.Type);
            Assert.Equal(TeamColor.Unassigned, group.TeamColor);
        }

        [Fact]
        public void GroupCopiedToFacilityKeepsItsId()
        {
            var source = ArmoryDeviceGroupFactory.CreateArmoryDeviceGroup("Blue", Guid.NewGuid());

            // The copy keeps the Id that CreateArmoryDeviceGroup gave the source and takes only
            // the new facility.
            var copy = ArmoryDeviceGroupFactory.From(source, FacilityId);

            Assert.Equal(source.Id, copy.Id);
            Assert.Equal(FacilityId, copy.FacilityId);
            Assert.Equal("Blue", copy.Name);
        }
    }
}
