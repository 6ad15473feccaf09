/*
 * Carries one batch of armory synchronization changes: groups and devices to add or update, ids of
 * groups and devices to delete, or a flag asking for a complete refresh. The private constructor
 * sets every collection to an empty array. Each static factory then fills only the collections its
 * case needs through an object initializer. The setters are private, so the contents are fixed
 * once a factory returns, and consumers can enumerate all four collections without first checking
 * the collections themselves for null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Data.SQL.EventArguments
{
    public class ArmorySynchronizeOccurredEventArgs : EventArgs
    {
        /// <summary>
        /// The empty arrays are defaults that every factory relies on. For example,
        /// CreateForDeviceDelete sets only DevicesToDelete, and the other three collections stay
        /// empty rather than null.
        /// </summary>
        private ArmorySynchronizeOccurredEventArgs(object sender)
        {
            Sender = sender;

            GroupsToAddOrUpdate = new ArmoryDeviceGroup[] { };
            GroupsToDelete = new Guid[] { };

            DevicesToAddOrUpdate = new ArmoryDevice[] { };
            DevicesToDelete = new Guid[] { };
        }

        /// <summary>
        /// Each ToArray call runs its sequence once and copies the items. A deferred query or a
        /// list changed afterwards therefore does not alter this event. A null argument throws
        /// ArgumentNullException from ToArray.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForAll(object sender, IEnumerable<ArmoryDeviceGroup> groupsToAddOrUpdate, IEnumerable<ArmoryDevice> devicesToAddOrUpdate, IEnumerable<Guid> groupsToDelete, IEnumerable<Guid> devicesToDelete)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                DevicesToDelete = devicesToDelete.ToArray(),
                GroupsToDelete = groupsToDelete.ToArray(),

                DevicesToAddOrUpdate = devicesToAddOrUpdate.ToArray(),
                GroupsToAddOrUpdate = groupsToAddOrUpdate.ToArray()
            };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForDeviceDelete(object sender, Guid deviceId)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                DevicesToDelete = new[] { deviceId }
            };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForDeviceAddOrUpdate(object sender, ArmoryDevice armoryDevice)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                DevicesToAddOrUpdate = new[] { armoryDevice }
            };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForDevicesAddOrUpdate(object sender, IEnumerable<ArmoryDevice> armoryDevices)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                DevicesToAddOrUpdate = armoryDevices.ToArray()
            };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForGroupAddOrUpdate(object sender, ArmoryDeviceGroup group)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                GroupsToAddOrUpdate = new[] { group }
            };
        }

        /// <summary>
        /// The group deletion and the devices passed in as updates are delivered together in the
        /// same event.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForGroupDelete(object sender, Guid groupId, IEnumerable<ArmoryDevice> updatedArmoryDevices)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                GroupsToDelete = new[] { groupId },

                DevicesToAddOrUpdate = updatedArmoryDevices.ToArray()
            };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForGroupAndDeviceAddOrUpdate(object sender, ArmoryDeviceGroup group, ArmoryDevice device)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                GroupsToAddOrUpdate = new[] { group },
                DevicesToAddOrUpdate = new[] { device }
            };
        }

        /// <summary>
        /// Unlike CreateForAll, this factory leaves GroupsToDelete empty.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForDevicesAndGroupsToAddOrUpdate(object sender, IEnumerable<ArmoryDeviceGroup> groups, IEnumerable<ArmoryDevice> devices, IEnumerable<Guid> devicesToDelete)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                DevicesToAddOrUpdate = devices.ToArray(),
                GroupsToAddOrUpdate = groups.ToArray(),
                DevicesToDelete = devicesToDelete.ToArray()
            };
        }

        /// <summary>
        /// Only this factory sets FullRefreshNeeded to true, and it leaves all four collections
        /// empty. A consumer has to check the flag to tell this case apart from an event that
        /// simply carries no changes.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForCompleteRefresh(object sender)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
            {
                FullRefreshNeeded = true
            };
        }

        public object Sender { get; private set; }

        public bool FullRefreshNeeded { get; private set; }

        public IEnumerable<ArmoryDeviceGroup> GroupsToAddOrUpdate { get; private set; }

        public IEnumerable<Guid> GroupsToDelete { get; private set; }

        public IEnumerable<ArmoryDevice> DevicesToAddOrUpdate { get; private set; }

        public IEnumerable<Guid> DevicesToDelete { get; private set; }
    }
}
