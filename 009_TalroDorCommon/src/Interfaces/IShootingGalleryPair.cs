/*
 * Links a shooting gallery client and its equipment under one id; either side may be null.
 */
using System;

namespace TalroDor.Common.Interfaces
{
    public interface IShootingGalleryPair
    {
        Guid Id { get; }
        Guid? ShootingGalleryClientId { get; }
        Guid? ShootingGalleryEquipmentId { get; }
        string Name { get; }
    }
}
