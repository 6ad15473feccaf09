/*
 * Carries one batch of local changes to device groups and devices. The batch holds four
 * collections: groups and devices to add or update, and group and device ids to delete. A flag
 * asks listeners to reload everything instead. Instances come only from the static factories,
 * because the constructor is private. Each factory starts from empty collections and fills in only
 * the ones it names, so consumers can enumerate all four without null checks.
 */
namespace TalroDor.Windows.ViewModels.EventArguments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using TalroDor.Windows.ViewModels.Interfaces;

    public class ArmorySynchronizeOccurredEventArgs : EventArgs
    {
        #region Constructors

        /// <summary>
        /// Every collection starts as an empty array, and a factory overwrites only the ones it
        /// names. For example, CreateForGroupDelete leaves both device collections and
        /// GroupsToAddOrUpdate empty.
        /// </summary>
        private ArmorySynchronizeOccurredEventArgs(Object sender)
        {
            this.Sender = sender;
            this.GroupsToAddOrUpdate = new IArmoryDeviceGroup[] { };
            this.GroupsToDelete = new Guid[] { };
            this.DevicesToAddOrUpdate = new IArmoryDevice[] { };
            this.DevicesToDelete = new Guid[] { };
        }

        #endregion Constructors

        #region Properties

        public Object Sender
        {
            get;
            private set;
        }

        /// <summary>
        /// Only CreateForCompleteRefresh sets this flag. When it is true, all four collections are
        /// empty, so listeners must reload from their own source.
        /// </summary>
        public Boolean FullRefreshNeeded
        {
            get;
            private set;
        }

        public IEnumerable<IArmoryDeviceGroup> GroupsToAddOrUpdate
        {
            get;
            private set;
        }

        public IEnumerable<Guid> GroupsToDelete
        {
            get;
            private set;
        }

        public IEnumerable<IArmoryDevice> DevicesToAddOrUpdate
        {
            get;
            private set;
        }

        public IEnumerable<Guid> DevicesToDelete
        {
            get;
            private set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The parameter order (groups to add or update, devices to add or update, groups to
        /// delete, devices to delete) differs from the assignment order below, so callers must
        /// match it by position. Each sequence is copied with ToArray when the event is created, so
        /// a lazy query runs once here and later changes to the source do not reach listeners. A
        /// null sequence makes ToArray throw ArgumentNullException.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForAll(
            Object sender,
            IEnumerable<IArmoryDeviceGroup> groupsToAddOrUpdate,
            IEnumerable<IArmoryDevice> devicesToAddOrUpdate,
            IEnumerable<Guid> groupsToDelete,
            IEnumerable<Guid> devicesToDelete)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           DevicesToDelete = devicesToDelete.ToArray(),
                           GroupsToDelete = groupsToDelete.ToArray(),
                           DevicesToAddOrUpdate = devicesToAddOrUpdate.ToArray(),
                           GroupsToAddOrUpdate = groupsToAddOrUpdate.ToArray()
                       };
        }

        /// <summary>
        /// Wraps the single id in a one-element array. The other three collections stay empty.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForDeviceDelete(Object sender, Guid deviceId)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           DevicesToDelete = new[] { deviceId }
                       };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForDeviceAddOrUpdate(Object sender, IArmoryDevice armoryDevice)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           DevicesToAddOrUpdate = new[] { armoryDevice }
                       };
        }

        /// <summary>
        /// The devices are copied with ToArray when the event is built.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForDevicesAddOrUpdate(
            Object sender,
            IEnumerable<IArmoryDevice> armoryDevices)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           DevicesToAddOrUpdate = armoryDevices.ToArray()
                       };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForGroupAddOrUpdate(Object sender, IArmoryDeviceGroup group)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           GroupsToAddOrUpdate = new[] { group }
                       };
        }

        public static ArmorySynchronizeOccurredEventArgs CreateForGroupDelete(Object sender, Guid groupId)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           GroupsToDelete = new[] { groupId }
                       };
        }

        /// <summary>
        /// Reports a group and a device together in one event, for example a device and the group
        /// it belongs to.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForGroupAndDeviceAddOrUpdate(
            Object sender,
            IArmoryDeviceGroup group,
            IArmoryDevice device)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           GroupsToAddOrUpdate = new[] { group },
                           DevicesToAddOrUpdate = new[] { device }
                       };
        }

        /// <summary>
        /// Both sequences are copied with ToArray. The delete collections stay empty.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForDevicesAndGroupsToAddOrUpdate(
            Object sender,
            IEnumerable<IArmoryDeviceGroup> groups,
            IEnumerable<IArmoryDevice> devices)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           DevicesToAddOrUpdate = devices.ToArray(),
                           GroupsToAddOrUpdate = groups.ToArray()
                       };
        }

        /// <summary>
        /// No ids or items are carried. Listeners are expected to check FullRefreshNeeded before
        /// the collections.
        /// </summary>
        public static ArmorySynchronizeOccurredEventArgs CreateForCompleteRefresh(Object sender)
        {
            return new ArmorySynchronizeOccurredEventArgs(sender)
                       {
                           FullRefreshNeeded = true
                       };
        }

        #endregion Methods
    }
}
