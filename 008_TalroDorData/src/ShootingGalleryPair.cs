/*
 * Holds a named pairing of a client device and an equipment device, each linked through a nullable
 * key to an ArmoryDevice navigation property. CopyFrom overwrites this pair's fields from any
 * IShootingGalleryPair.
 */
using TalroDor.Data;
using TalroDor.Web.Common.Attributes;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Attributes;
using PelbeNo.Common.Interfaces;
using PelbeNo.Common.Utility;

namespace TalroDor.Data
{
    public class ShootingGalleryPair : Common.Interfaces.IShootingGalleryPair
    {
        public void CopyFrom(Common.Interfaces.IShootingGalleryPair shootingGalleryPair)
        {
            // Id is taken from the source only while Id.IsEmpty() holds, so an entity that already
            // has a key keeps it.
            if (Id.IsEmpty())
            {
                Id = shootingGalleryPair.Id;
            }

            // FacilityId is not copied and keeps its own value.
            ShootingGalleryClientId = shootingGalleryPair.ShootingGalleryClientId;
            ShootingGalleryEquipmentId = shootingGalleryPair.ShootingGalleryEquipmentId;
            Name = shootingGalleryPair.Name;
        }

        [Key]
        public Guid Id { get; set; }

        /// <summary>
        /// ForeignKey names the navigation property; a null key leaves the pair without a client
        /// device.
        /// </summary>
        [ForeignKey("ShootingGalleryClient")]
        public Guid? ShootingGalleryClientId { get; set; }
        public virtual ArmoryDevice ShootingGalleryClient { get; set; }

        [ForeignKey("ShootingGalleryEquipment")]
        public Guid? ShootingGalleryEquipmentId { get; set; }
        public virtual ArmoryDevice ShootingGalleryEquipment { get; set; }

        [RequiredLocalized]
        public string Name { get; set; }

        public Guid FacilityId { get; set; }
    }
}
