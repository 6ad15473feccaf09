/*
 * Stores and looks up armory devices, device groups and armory tasks through short-lived
 * IceContext instances, and keeps shooting-gallery pairs and chosen equipment ids in memory. Most
 * methods take the static ArmoryLock, either directly or through a private helper that locks
 * again, so database work from every instance of the service runs one call at a time. Save methods
 * follow one upsert pattern: find the stored row (by Id, or by a ranked list of hardware
 * identifiers), create and add a new one when nothing matches, copy the incoming values onto it,
 * then call SaveChanges once for the whole batch. Queries materialize their results before the
 * context is disposed.
 */
using TalroDor.Common.Enums;
using TalroDor.Common.Extensions;
using TalroDor.Common.Interfaces;
using TalroDor.Data.Services;
using TalroDor.Data.Transports;
using TalroDor.Web.Data.Client;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Security.Principal;
using System.Threading.Tasks;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Data.SQL
{
    /// <summary>
    /// Each instance keeps its own shooting-gallery collections, so callers that save gallery data
    /// and read it back must use the same instance.
    /// </summary>
    public class ArmoryService : IArmoryService
    {
        /// <summary>
        /// Static, so one lock is shared by all instances of the service. Monitor locks are
        /// re-entrant, so a method that already holds it can call GetArmoryDevices or
        /// GetArmoryDeviceGroups, which lock again, without blocking itself.
        /// </summary>
        private static readonly object ArmoryLock = new object();

        // Migration79 dropped the shooting gallery's table (ShootingGalleryPairs) and its device
        // columns, so its pairs and chosen equipment are kept in memory for the life of the service.
        private readonly List<ShootingGalleryPair> _shootingGalleryPairs = new List<ShootingGalleryPair>();
        /// <summary>
        /// A HashSet, so a device id passed twice is stored once, and the membership check in
        /// GetShootingGalleryTransport is a hash lookup.
        /// </summary>
        private readonly HashSet<Guid> _shootingGalleryEquipmentIds = new HashSet<Guid>();
        

        public IEnumerable<ArmoryDevice> SaveArmoryDevices(IEnumerable<ArmoryDevice> devices, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                List<ArmoryDevice> dbArmoryDevices;

                using (var entities = new IceContext())
                {
                    // Loads the facility's devices once so each incoming device is matched in
                    // memory rather than with one query per device.
                    dbArmoryDevices = entities.ArmoryDevices.Where(x => x.FacilityId == facilityId).ToList();

                    // Matching uses only this snapshot, and rows added earlier in the batch are
                    // not in it. If two incoming devices share an address and neither matches a
                    // stored row, both are added. FindDevice also filters by the incoming device's
                    // own FacilityId, so a device whose FacilityId differs from facilityId never
                    // matches and is added as new.
                    List<ArmoryDevice> armoryDevices = devices.Select(device => UpdateOrAddArmoryDevice(entities, device, FindDevice(dbArmoryDevices, device))).ToList();
                    // One SaveChanges for the whole batch, so either all upserts are written or
                    // none are.
                    entities.SaveChanges();

                    // The returned devices are the tracked entities that were saved, not the
                    // objects the caller passed in.
                    return armoryDevices;
                }

            }
        }

        /// <summary>
        /// Matching is done in a single database query. Because &amp;&amp; binds tighter than ||,
        /// an Id match is accepted from any facility. A match on BarracksId or on a non-empty
        /// Zigbee, infrared, RS-485 or MAC address counts only within the device's facility. When
        /// several rows qualify, the first row the database returns is used, with no ranking among
        /// them.
        /// </summary>
        private ArmoryDevice FindDevice(IceContext iceContext, ArmoryDevice device)
        {
            return iceContext.ArmoryDevices.FirstOrDefault(d => d.Id == device.Id
                                                                || ((d.BarracksId.HasValue && d.BarracksId.Value == device.BarracksId)
                                                                    || (!string.IsNullOrEmpty(d.ZigbeeAddress) && d.ZigbeeAddress == device.ZigbeeAddress)
                                                                    || (!string.IsNullOrEmpty(d.InfraredAddress) && d.InfraredAddress == device.InfraredAddress)
                                                                    || (!string.IsNullOrEmpty(d.Rs485Address) && d.Rs485Address == device.Rs485Address)
                                                                    || (!string.IsNullOrEmpty(d.MacAddress) && d.MacAddress == device.MacAddress))
                                                                && d.FacilityId == device.FacilityId);
        }
        
        /// <summary>
        /// Ranked match within the incoming device's facility: Id first, then BarracksId, then the
        /// Zigbee, infrared, RS-485 and MAC addresses in that order. The first rule that finds a
        /// row wins. For example, if one stored row matches on Zigbee and another on MAC, the
        /// Zigbee row is returned. Stored rows with an empty or null address are never matched on
        /// that address, and a row without a BarracksId is never matched on it.
        /// </summary>
        private ArmoryDevice FindDevice(IEnumerable<ArmoryDevice> dbArmoryDevices, ArmoryDevice armoryDevice)
        {
            // Filtering to a list first means each of the six FirstOrDefault passes runs over the
            // same reduced set.
            dbArmoryDevices = dbArmoryDevices.Where(x => x.FacilityId == armoryDevice.FacilityId).ToList();

            return dbArmoryDevices.FirstOrDefault(x => x.Id == armoryDevice.Id)
                                                   ?? dbArmoryDevices.FirstOrDefault(x => x.BarracksId.HasValue && x.BarracksId.Value == armoryDevice.BarracksId)
                                                   ?? dbArmoryDevices.FirstOrDefault(x => !string.IsNullOrEmpty(x.ZigbeeAddress) && x.ZigbeeAddress == armoryDevice.ZigbeeAddress)
                                                   ?? dbArmoryDevices.FirstOrDefault(x => !string.IsNullOrEmpty(x.InfraredAddress) && x.InfraredAddress == armoryDevice.InfraredAddress)
                                                   ?? dbArmoryDevices.FirstOrDefault(x => !string.IsNullOrEmpty(x.Rs485Address) && x.Rs485Address == armoryDevice.Rs485Address)
                                                   ?? dbArmoryDevices.FirstOrDefault(x => !string.IsNullOrEmpty(x.MacAddress) && x.MacAddress == armoryDevice.MacAddress);

        }

        /// <summary>
        /// When dbArmoryDevice is null, a new entity is created and added. Otherwise the tracked
        /// row is updated in place. Either way, nothing is written until the caller calls
        /// SaveChanges.
        /// </summary>
        private ArmoryDevice UpdateOrAddArmoryDevice(IceContext iceContext, ArmoryDevice device, ArmoryDevice dbArmoryDevice)
        {
            var storeAsNew = dbArmoryDevice == null;

            if (dbArmoryDevice == null)
                dbArmoryDevice = new ArmoryDevice();

            // Values are copied before the entity is added, so the context first tracks the new
            // row with its values already in place.
            dbArmoryDevice.CopyForArmory(device);

            if (storeAsNew)
                iceContext.ArmoryDevices.Add(dbArmoryDevice);

            return dbArmoryDevice;
        }

        private ArmoryDeviceGroup FindArmoryDeviceGroup(IceContext iceContext, ArmoryDeviceGroup armoryDeviceGroup)
        {
            return iceContext.ArmoryDeviceGroups.FirstOrDefault(x => x.Id == armoryDeviceGroup.Id);
        }

        /// <summary>
        /// Marks the group for removal only; it is deleted when the caller calls SaveChanges. An
        /// unknown Id is ignored.
        /// </summary>
        private void DeleteArmoryDeviceGroupIfFound(IceContext iceContext, ArmoryDeviceGroup armoryDeviceGroup)
        {
            var dbArmoryDeviceGroup = FindArmoryDeviceGroup(iceContext, armoryDeviceGroup);
            if (dbArmoryDeviceGroup == null)
                return;

            iceContext.ArmoryDeviceGroups.Remove(dbArmoryDeviceGroup);
        }

        public Guid SaveArmoryDevice(ArmoryDevice device)
        {
            try
            {
                lock (ArmoryLock)
                {
                    using (var iceContext = new IceContext())
                    {
                        // Unlike the batch save, this lookup matches on Id alone, so a device with
                        // a new Id but a known address is added as a separate row.
                        var dbArmoryDevice = iceContext.ArmoryDevices.FirstOrDefault(x => x.Id == device.Id);

                        var newDevice = UpdateOrAddArmoryDevice(iceContext, device, dbArmoryDevice);

                        // When the device names a group that is not stored yet, its
                        // ArmoryDeviceGroup navigation object is added as a new group in the same
                        // SaveChanges. With searchForGroup false and a null stored group,
                        // UpdateOrAddArmoryDeviceGroup always creates one.
                        if (device.ArmoryDeviceGroupId != Guid.Empty)
                        {
                            var armoryDeviceGroup = iceContext.ArmoryDeviceGroups.FirstOrDefault(x => x.Id == device.ArmoryDeviceGroupId);
                            if (armoryDeviceGroup == null) UpdateOrAddArmoryDeviceGroup(iceContext, device.ArmoryDeviceGroup, null, false);
                        }

                        iceContext.SaveChanges();

                        return newDevice.Id;
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is reported through two channels with the same message, built from
                // the device's ids with null-conditional access so that a null device does not
                // hide the original error.
                SmtpHelper.InstanceSmtp.SendExceptionWithMoreInformation(string.Format("Error updating device, Device id: {0}, Barracks Id:{1}, Group Id: {2}, {3}", device?.Id, device?.BarracksId, device?.ArmoryDeviceGroupId, device?.ArmoryDeviceGroup?.Id), exception, "error@alerts.example", "ERROR EXECUTING SaveArmoryDevice()");

                ErrorService.Instance.SendException(exception, null, string.Format("Error updating device, Device id: {0}, Barracks Id:{1}, Group Id: {2}, {3}", device?.Id, device?.BarracksId, device?.ArmoryDeviceGroupId, device?.ArmoryDeviceGroup?.Id));
                // A bare throw rethrows the original exception with its stack trace, so callers
                // still see the failure after it has been reported.
                throw;
            }
        }

        public void SaveArmoryDeviceGroup(ArmoryDeviceGroup armoryDeviceGroup)
        {
            lock (ArmoryLock)
            {

                using (var iceContext = new IceContext())
                {
                    // searchForGroup is true, so the stored group is looked up by Id and the null
                    // argument is ignored.
                    UpdateOrAddArmoryDeviceGroup(iceContext, armoryDeviceGroup, null, true);
                    iceContext.SaveChanges();

                }
            }
        }

        public IEnumerable<ArmoryDeviceGroup> SaveArmoryDeviceGroups(IEnumerable<ArmoryDeviceGroup> groups)
        {
            lock (ArmoryLock)
            {
                using (var entities = new IceContext())
                {
                    // ToList forces every upsert to run before SaveChanges. Without it, the lazy
                    // Select would not run until the caller enumerated the results, after the
                    // context was disposed.
                    var results = groups.Select(x => UpdateOrAddArmoryDeviceGroup(entities, x, null, true)).ToList();
                    entities.SaveChanges();

                    return results;
                }
            }
        }

        public void SaveArmoryDeviceGroupsAndDevices(EquipmentTransport equipmentTransport, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var entities = new IceContext())
                {
                    // Both snapshots are loaded inside the lock already held here. The helpers
                    // lock again, which the re-entrant lock allows.
                    var dbArmoryDeviceGroups = GetArmoryDeviceGroups(facilityId, entities).ToList();
                    var dbArmoryDevices = GetArmoryDevices(facilityId, entities).ToList();

                    // Each group is upserted against the stored group with the same Id, and then
                    // its devices are upserted. A device is matched by the ranked identifier
                    // rules, not by group membership.
                    foreach (EquipmentGroupTransport equipmentGroupTransport in equipmentTransport.EquipmentGroupTransports.ToList())
                    {
                        // searchForGroup defaults to false, so the match found in the snapshot is
                        // used directly and no extra query is made per group.
                        UpdateOrAddArmoryDeviceGroup(entities, equipmentGroupTransport.ArmoryDeviceGroup, dbArmoryDeviceGroups.FirstOrDefault(x => x.Id == equipmentGroupTransport.ArmoryDeviceGroup.Id));

                        foreach (var groupArmoryDevice in equipmentGroupTransport.ArmoryDevices)
                        {
                            UpdateOrAddArmoryDevice(entities, groupArmoryDevice, FindDevice(dbArmoryDevices, groupArmoryDevice));
                        }
                    }

                    // All groups and devices of the transport are written in one SaveChanges.
                    entities.SaveChanges();
                }
            }
        }

        public void SaveArmoryTask(ArmoryTask task)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Upsert by Id. An unknown or new Id adds a task, and CopyFrom then fills it
                    // before the save.
                    var dbArmoryTask = iceContext.ArmoryTasks.FirstOrDefault(x => x.Id == task.Id);
                    if (dbArmoryTask == null)
                    {
                        dbArmoryTask = new ArmoryTask();

                        iceContext.ArmoryTasks.Add(dbArmoryTask);
                    }

                    dbArmoryTask.CopyFrom(task);

                    iceContext.SaveChanges();
                }
            }
        }

        /// <summary>
        /// When searchForGroup is true, the passed dbArmoryDeviceGroup is ignored and the group is
        /// looked up by armoryDeviceGroup.Id. When it is false, the caller's match is trusted, and
        /// null means add a new group. The returned entity is tracked but not saved.
        /// </summary>
        private ArmoryDeviceGroup UpdateOrAddArmoryDeviceGroup(IceContext iceContext, ArmoryDeviceGroup armoryDeviceGroup, ArmoryDeviceGroup dbArmoryDeviceGroup, bool searchForGroup = false)
        {
            dbArmoryDeviceGroup = searchForGroup
                ? iceContext.ArmoryDeviceGroups.FirstOrDefault(x => x.Id == armoryDeviceGroup.Id)
                : dbArmoryDeviceGroup;

            if (dbArmoryDeviceGroup == null)
            {
                dbArmoryDeviceGroup = new ArmoryDeviceGroup();

                iceContext.ArmoryDeviceGroups.Add(dbArmoryDeviceGroup);
            }

            dbArmoryDeviceGroup.CopyFrom(armoryDeviceGroup);

            return dbArmoryDeviceGroup;
        }

        /// <summary>
        /// Same upsert as the instance overload with searchForGroup true: it always queries by Id,
        /// then adds a new group if none is found.
        /// </summary>
        private static ArmoryDeviceGroup UpdateOrAddArmoryDeviceGroup(ArmoryDeviceGroup armoryDeviceGroup, IceContext iceContext)
        {
            var dbArmoryDeviceGroup = iceContext.ArmoryDeviceGroups.FirstOrDefault(x => x.Id == armoryDeviceGroup.Id);

            if (dbArmoryDeviceGroup == null)
            {
                dbArmoryDeviceGroup = new ArmoryDeviceGroup();

                iceContext.ArmoryDeviceGroups.Add(dbArmoryDeviceGroup);
            }

            dbArmoryDeviceGroup.CopyFrom(armoryDeviceGroup);

            return dbArmoryDeviceGroup;
        }

        public void DeleteArmoryDevice(ArmoryDevice device)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // The device is found by the same Id-or-identifier query as FindDevice, so a
                    // row whose address matches can be deleted even when the Id differs. At most
                    // one row is removed.
                    var dbDevice = FindDevice(iceContext, device);

                    if (dbDevice != null)
                    {
                        iceContext.ArmoryDevices.Remove(dbDevice);
                        iceContext.SaveChanges();
                    }
                }
            }
        }

        public void DeleteArmoryDevice(Guid id)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    var device = iceContext.ArmoryDevices.FirstOrDefault(x => x.Id == id);
                    if (device != null)
                    {
                        iceContext.ArmoryDevices.Remove(device);
                        iceContext.SaveChanges();
                    }
                }
            }
        }

        public void DeleteArmoryDeviceGroup(ArmoryDeviceGroup armoryDeviceGroup, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Removal is only marked here. The device query below still reads the
                    // database, where the group's devices still point at it, so they are found and
                    // reassigned in the same save.
                    DeleteArmoryDeviceGroupIfFound(iceContext, armoryDeviceGroup);

                    // Devices are reassigned even when no stored group with this Id exists.
                    foreach (var armoryDevice in iceContext.ArmoryDevices.Where(x => x.ArmoryDeviceGroupId == armoryDeviceGroup.Id))
                    {
                        if (armoryDevice.LastUpdated.HasValue)
                        {
                            // LastUpdated is moved back one day, for example 10 March 12:00
                            // becomes 9 March 12:00. A null LastUpdated stays null.
                            armoryDevice.LastUpdated = armoryDevice.LastUpdated.Value.AddDays(-1);
                        }

                        // The devices' group id is set to the facility id value, not cleared.
                        armoryDevice.ArmoryDeviceGroupId = facilityId;
                    }

                    iceContext.SaveChanges();
                }
            }
        }

        public void DeleteArmoryDeviceGroups(IEnumerable<Guid> armoryDeviceGroupIdsToDelete, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    var idList = armoryDeviceGroupIdsToDelete.ToArray();

                    // Only groups that belong to facilityId are touched. Ids from other facilities
                    // or unknown ids are skipped, and duplicate ids select a group once.
                    var groups = iceContext.ArmoryDeviceGroups.Where(x => idList.Contains(x.Id) && x.FacilityId == facilityId).ToArray();

                    for (int i = 0; i < groups.Length; i++)
                    {
                        var armoryDeviceGroup = groups[i];

                        // Same reassignment as DeleteArmoryDeviceGroup: LastUpdated is moved back
                        // one day and the group id is set to facilityId, before the group itself
                        // is marked for removal.
                        foreach (var armoryDevice in iceContext.ArmoryDevices.Where(x => x.ArmoryDeviceGroupId == armoryDeviceGroup.Id))
                        {
                            if (armoryDevice.LastUpdated.HasValue)
                            {
                                armoryDevice.LastUpdated = armoryDevice.LastUpdated.Value.AddDays(-1);
                            }

                            armoryDevice.ArmoryDeviceGroupId = facilityId;
                        }

                        iceContext.ArmoryDeviceGroups.Remove(armoryDeviceGroup);
                    }

                    // A single SaveChanges, so all listed groups and the reassignment of their
                    // devices are written together.
                    iceContext.SaveChanges();
                }
            }
        }

        public void DeleteArmoryDevices(IEnumerable<Guid> barracksIdsOrArmoryDeviceId, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    var idList = barracksIdsOrArmoryDeviceId.ToArray();

                    // Each id is tried both as a device Id and as a BarracksId. Because && binds
                    // tighter than ||, an Id match deletes the device in any facility, while a
                    // BarracksId match deletes it only within facilityId.
                    var devices = iceContext.ArmoryDevices.Where(x => idList.Contains(x.Id) || (x.BarracksId.HasValue && idList.Contains(x.BarracksId.Value) && x.FacilityId == facilityId));

                    // ToArray materializes the matches before removal, so the set is not changed
                    // while it is being enumerated.
                    foreach (var device in devices.ToArray())
                    {
                        iceContext.ArmoryDevices.Remove(device);
                    }

                    iceContext.SaveChanges();
                }
            }
        }

        public void DeleteArmoryTask(Guid id)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    var armoryTask = iceContext.ArmoryTasks.FirstOrDefault(x => x.Id == id);
                    if (armoryTask == null)
                        return;

                    iceContext.ArmoryTasks.Remove(armoryTask);
                    iceContext.SaveChanges();
                }
            }
        }

        public ArmoryDevice GetArmoryDevice(Guid id, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // The group is included eagerly, so it is already loaded when the caller reads
                    // it after the context is disposed. The result is null when the Id is unknown
                    // or belongs to another facility.
                    return iceContext.ArmoryDevices.Include("ArmoryDeviceGroup").FirstOrDefault(x => x.Id == id && x.FacilityId == facilityId); ;
                }
            }
        }

        public IEnumerable<ArmoryDevice> GetArmoryDevices(Guid facilityId)
        {
            // Starts as an empty list, which is what the caller gets if both attempts fail.
            List<ArmoryDevice> results = new List<ArmoryDevice>();
            using (var iceContext = new IceContext())
            {
                try
                {
                    results = GetArmoryDevices(facilityId, iceContext).ToList();
                }
                catch
                {
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                        results = GetArmoryDevices(facilityId, iceContext).ToList();
                    }
                    catch (Exception)
                    {
                    }
                }

                return results;
            }

        }

        private IEnumerable<ArmoryDevice> GetArmoryDevices(Guid facilityId, IceContext entities)
        {
            // ToList runs the query while the lock is held and the context is still open.
            lock (ArmoryLock)
            {
                return entities.ArmoryDevices.Include("ArmoryDeviceGroup").Where(x => x.FacilityId == facilityId).ToList();
            }
        }

        public ArmoryDevice GetArmoryDeviceByRfidAddress(string rfid)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // No facility filter and no group include, so the first device with this RFID
                    // in any facility is returned, without its group loaded.
                    return iceContext.ArmoryDevices.FirstOrDefault(a => a.RfidAddress == rfid);
                }
            }
        }


        public ArmoryDevice GetArmoryDeviceByZigbeeAddress(string address)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    return iceContext.ArmoryDevices.Include("ArmoryDeviceGroup").FirstOrDefault(a => a.ZigbeeAddress == address);
                }

            }
        }

        public List<ArmoryDevice> GetArmoryDevicesByZigbeeAddresses(List<string> addresses)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Contains becomes an SQL IN list. An empty address list returns an empty
                    // list. Devices from all facilities are included.
                    return iceContext.ArmoryDevices.Include(x => x.ArmoryDeviceGroup).Where(x => addresses.Contains(x.ZigbeeAddress)).ToList();
                }
            }
        }

        public ArmoryDevice GetArmoryDeviceByZigbeeAddress(string address, Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Same lookup as the single-argument overload, narrowed to one facility.
                    return iceContext.ArmoryDevices.Include("ArmoryDeviceGroup").FirstOrDefault(a => a.ZigbeeAddress == address && a.FacilityId == facilityId);
                }

            }
        }


        public List<ArmoryDevice> GetRfidHallways(Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    return iceContext.ArmoryDevices.Where(x => x.FacilityId == facilityId && x.DeviceType == DeviceType.RfidHallway).ToList();
                }
            }
        }



        public EquipmentTransport GetEquipmentTransport(Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Groups are sorted by Name. Each group's devices are narrowed to the same
                    // facility and sorted by DeviceName.
                    var content = iceContext.ArmoryDeviceGroups.Include("ArmoryDevices.PairedArmoryDevice")
                        .Where(x => x.FacilityId == facilityId).OrderBy(x => x.Name)
                        .Select(x => new EquipmentGroupTransport
                        {
                            ArmoryDeviceGroup = x,
                            ArmoryDevices = x.ArmoryDevices.Where(device => device.FacilityId == facilityId).OrderBy(n => n.DeviceName)
                        });

                    var equipmentTransport = new EquipmentTransport
                    {
                        EquipmentGroupTransports = content.OrderBy(x => x.ArmoryDeviceGroup.Name).ToArray()
                    };

                    return equipmentTransport;
                }
            }
        }

        public IEnumerable<ArmoryTask> GetArmoryTasks(Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Tasks are returned in OccurredOn order, oldest first.
                    return iceContext.ArmoryTasks.Where(x => x.FacilityId == facilityId).OrderBy(x => x.OccurredOn).ToArray();
                }
            }
        }

        public ArmoryDeviceGroup GetArmoryDeviceGroup(Guid id)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    return iceContext.ArmoryDeviceGroups.FirstOrDefault(x => x.Id == id);
                }
            }
        }

        public ArmoryDeviceGroup FindGroupForDevice(Guid armoryDeviceId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // Returns null both when the device does not exist and when it has no group.
                    return iceContext.ArmoryDevices.Where(x => x.Id == armoryDeviceId).Select(x => x.ArmoryDeviceGroup).FirstOrDefault();
                }
            }
        }

        public ShootingGalleryTransport GetShootingGalleryTransport(Guid facilityId)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    // The groups and their devices are loaded in one query and then shaped in
                    // memory. Devices inside a group that belong to another facility are dropped.
                    var groups = iceContext.ArmoryDeviceGroups.Include(x => x.ArmoryDevices).Where(x => x.FacilityId == facilityId).OrderBy(x => x.Name).ToList();
                    var groupTransports = groups.Select(x => new EquipmentGroupTransport
                    {
                        ArmoryDeviceGroup = x,
                        ArmoryDevices = x.ArmoryDevices.Where(device => device.FacilityId == facilityId).OrderBy(device => device.DeviceName).ToArray()
                    }).ToArray();

                    return new ShootingGalleryTransport
                    {
                        EquipmentGroupTransports = groupTransports,
                        ShootingGalleryEquipment = groupTransports.SelectMany(x => x.ArmoryDevices).Where(x => _shootingGalleryEquipmentIds.Contains(x.Id)).ToArray(),
                        ShootingGalleryPairs = _shootingGalleryPairs.ToArray()
                    };
                }
            }
        }

        public void SaveShootingGallery(ShootingGalleryTransport shootingGalleryTransport)
        {
            lock (ArmoryLock)
            {
                // A save replaces the whole gallery state rather than merging into it. A null pair
                // collection is treated as empty, so it clears all pairs.
                _shootingGalleryPairs.Clear();
                foreach (var pair in shootingGalleryTransport.ShootingGalleryPairs ?? Enumerable.Empty<IShootingGalleryPair>())
                {
                    // Pairs are stored as new ShootingGalleryPair objects filled by CopyFrom, not
                    // as the caller's objects.
                    var storedPair = new ShootingGalleryPair();
                    storedPair.CopyFrom(pair);
                    _shootingGalleryPairs.Add(storedPair);
                }

                _shootingGalleryEquipmentIds.Clear();
                // Only devices flagged IsShootingGalleryEquipment are kept. A null device
                // collection clears the selection.
                foreach (var device in (shootingGalleryTransport.ShootingGalleryDevices ?? Enumerable.Empty<IShootingGalleryDevice>()).Where(x => x.IsShootingGalleryEquipment))
                    _shootingGalleryEquipmentIds.Add(device.Id);
            }
        }

        public void DeleteShootingGalleryPair(Guid id)
        {
            lock (ArmoryLock)
                _shootingGalleryPairs.RemoveAll(x => x.Id == id);
        }

        public FilteredArmoryDevicesResponse GetFilteredArmoryDevices(FilteredArmoryDevicesRequest filteredArmoryDevicesRequest)
        {
            lock (ArmoryLock)
            {
                using (var iceContext = new IceContext())
                {
                    IEnumerable<ArmoryDeviceGroup> armoryDeviceGroups = new ArmoryDeviceGroup[0];

                    // Groups are loaded only on request and never include Host-type groups.
                    // Otherwise the response gets an empty array.
                    if (filteredArmoryDevicesRequest.IncludeArmoryDeviceGroups)
                    {
                        armoryDeviceGroups = iceContext.ArmoryDeviceGroups.Where(x => x.FacilityId.Equals(filteredArmoryDevicesRequest.FacilityId) && x.Type != ArmoryGroupType.Host).ToArray();
                    }

                    var queryable = iceContext.ArmoryDevices.Where(x => x.FacilityId == filteredArmoryDevicesRequest.FacilityId);
                    if (!filteredArmoryDevicesRequest.LoadAllDevices)
                    {
                        // Unless all devices are requested, a device is kept if its type is in
                        // DeviceTypes or if it sits in an Equipment-type group. For example, a
                        // device of an unlisted type in an Equipment group is still returned.
                        queryable = queryable.Where(x => (filteredArmoryDevicesRequest.DeviceTypes.Contains(x.DeviceType) || (x.ArmoryDeviceGroup != null && x.ArmoryDeviceGroup.Type == ArmoryGroupType.Equipment)));
                    }

                    return new FilteredArmoryDevicesResponse(armoryDeviceGroups, queryable.ToArray());
                }
            }
        }

        public Task<FilteredArmoryDevicesResponse> GetFilteredArmoryDevicesAsync(FilteredArmoryDevicesRequest filteredArmoryDevicesRequest)
        {
            // Runs the synchronous method on a thread-pool thread. That thread still waits on
            // ArmoryLock.
            return Task.Run(() => GetFilteredArmoryDevices(filteredArmoryDevicesRequest));
        }

        public IEnumerable<ArmoryDeviceGroup> GetArmoryDeviceGroups(Guid facilityId)
        {
            using (var iceContext = new IceContext())
            {
                // Calls the private overload with no types. The params array is empty, so no type
                // filter is applied.
                return GetArmoryDeviceGroups(facilityId, iceContext);
            }
        }
        public IEnumerable<ArmoryDeviceGroup> GetArmoryDeviceGroups(Guid facilityId, params ArmoryGroupType[] types)
        {
            using (var iceContext = new IceContext())
            {
                // A null or empty types array means groups of every type are returned.
                return GetArmoryDeviceGroups(facilityId, iceContext, types);
            }
        }

        private IEnumerable<ArmoryDeviceGroup> GetArmoryDeviceGroups(Guid facilityId, IceContext entities, params ArmoryGroupType[] types)
        {
            lock (ArmoryLock)
            {
                // Devices are included, so each group's ArmoryDevices are loaded before the public
                // overloads dispose the context.
                var query = entities.ArmoryDeviceGroups.Include(x => x.ArmoryDevices)
                    .Where(x => x.FacilityId == facilityId);

                if (types != null && types.Length > 0)
                {
                    query = query.Where(x => types.Contains(x.Type));
                }
                // ToArray runs inside the lock and before the context is disposed. Groups come
                // back sorted by Name.
                return query.OrderBy(x => x.Name).ToArray();
            }
        }

        /// <summary>
        /// Runs without ArmoryLock. Only device types that can be assigned a local id count, and IR
        /// hubs and virtual IR hubs are excluded.
        /// </summary>
        public short GetNextInfraredLocalId(Guid facilityId)
        {
            using (var iceContext = new IceContext())
            {
                var deviceTypes = DeviceTypeExtensions.AllAssignableLocalIdDeviceTypes.ToList();
                if (!iceContext.ArmoryDevices.Any(x => x.FacilityId == facilityId && deviceTypes.Contains(x.DeviceType) && x.DeviceType != DeviceType.IrHub && x.DeviceType != DeviceType.VirtualIrHub))
                {
                    // With no counted devices in the facility, the first id handed out is 4.
                    return 4;
                }

                // Otherwise the result is 4 above the highest SetLocalId in use. For example, a
                // highest id of 7 gives 11. The sum is cast to short.
                return (short)(4 + iceContext.ArmoryDevices.Where(x => x.FacilityId == facilityId && deviceTypes.Contains(x.DeviceType) && x.DeviceType != DeviceType.IrHub && x.DeviceType != DeviceType.VirtualIrHub).Max(x => x.SetLocalId));
            }
        }

        /// <summary>
        /// Each HostDeviceTypes flag that is set adds its device types to one list, so combined
        /// flags return the union. No flag set leaves the list empty and returns no devices. No
        /// facility filter is applied.
        /// </summary>
        public IEnumerable<ArmoryDevice> GetEquipmentByHostDeviceType(HostDeviceTypes types)
        {
            using (var iceContext = new IceContext())
            {
                var deviceTypes = new List<DeviceType>();

                if (types.HasFlag(HostDeviceTypes.DeviceTypeOnInfusionPump))
                {
                    deviceTypes.Add(DeviceType.VitalParameterInfusionPump);
                    deviceTypes.Add(DeviceType.VirtualInfusionPump);
                }
                if (types.HasFlag(HostDeviceTypes.DeviceTypeOnED230Bluetooth))
                {
                    deviceTypes.Add(DeviceType.Pulsox);
                }
                // PulseOx adds BasicVitalParameter here and NonBasicVitalParameter in the next
                // check.
                if (types.HasFlag(HostDeviceTypes.PulseOx))
                {
                    deviceTypes.Add(DeviceType.BasicVitalParameter);
                }
                if (types.HasFlag(HostDeviceTypes.PulseOx))
                {
                    deviceTypes.Add(DeviceType.NonBasicVitalParameter);
                }
                if (types.HasFlag(HostDeviceTypes.DeviceTypeOnDevicesOfTypeRemoteIrPhilipsMonitor))
                {
                    deviceTypes.Add(DeviceType.Monitor);
                }
                if (types.HasFlag(HostDeviceTypes.DeviceTypeOnTalrodorComponentTouchscreen))
                {
                    deviceTypes.Add(DeviceType.IComponent);
                }
                if (types.HasFlag(HostDeviceTypes.IrThermometer))
                {
                    deviceTypes.Add(DeviceType.Pulmonary);
                }
                if (types.HasFlag(HostDeviceTypes.UniversalQuickInfusion))
                {
                    deviceTypes.Add(DeviceType.UniversalQuickInfusion);
                }
                if (types.HasFlag(HostDeviceTypes.Propaq))
                {
                    deviceTypes.Add(DeviceType.Propaq);
                }
                if (types.HasFlag(HostDeviceTypes.PropaqEncore))
                {
                    deviceTypes.Add(DeviceType.PropaqEncore);
                }
                if (types.HasFlag(HostDeviceTypes.NonTalrodorComponentTouchscreen))
                {
                    deviceTypes.Add(DeviceType.SmartThermostat);
                }
                if (types.HasFlag(HostDeviceTypes.DeviceTypeOnInfusionPumpAgilia))
                {
                    deviceTypes.Add(DeviceType.VitalParameterInfusionPumpAgilia);
                }

                if (types.HasFlag(HostDeviceTypes.Ed971))
                {
                    deviceTypes.Add(DeviceType.Ed971);
                }

                // ToList runs the query before the context is disposed.
                return iceContext.ArmoryDevices.Where(x => deviceTypes.Contains(x.DeviceType)).ToList();
            }
        }
    }
}
