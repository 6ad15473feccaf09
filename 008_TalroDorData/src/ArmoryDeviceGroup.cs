/*
 * Stores a named group of armory devices for a facility, with its group type and team color;
 * IsAccessory is computed from Type and is not stored. CopyFrom overwrites this group's values
 * from another group. It ignores a null source and keeps its own Id when the source's Id is
 * Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    public class ArmoryDeviceGroup : IArmoryDeviceGroup
    {
        public ArmoryDeviceGroup()
        {
            Id = Guid.NewGuid();
        }

        #region Public Properties
        
        [Key]
		public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public ArmoryGroupType Type { get; set; }
        public string Name { get; set; }
        public TeamColor TeamColor { get; set; }
        public DateTime? LastUpdated {get; set; }
        [NotMapped]
        public bool IsAccessory => Type == ArmoryGroupType.Accessories;

        #endregion

        #region Virtual properties

        public virtual ICollection<ArmoryDevice> ArmoryDevices { get; set; }

        #endregion Virtual properties

        #region Public methods 

        /// <summary>
        /// ArmoryDevices is not copied, and Name and LastUpdated are taken even when the source
        /// holds null.
        /// </summary>
        public void CopyFrom(ArmoryDeviceGroup armoryDeviceGroup)
        {
            if (armoryDeviceGroup == null)
                return;
            Id = armoryDeviceGroup.Id != Guid.Empty ? armoryDeviceGroup.Id : Id;
            TeamColor = armoryDeviceGroup.TeamColor;
            FacilityId = armoryDeviceGroup.FacilityId;
            Type = armoryDeviceGroup.Type;
            Name = armoryDeviceGroup.Name;
            LastUpdated = armoryDeviceGroup.LastUpdated;
        }

        #endregion

    }
}
