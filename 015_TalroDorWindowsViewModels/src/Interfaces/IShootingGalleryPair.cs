/*
 * Names a pair that links an optional shooting gallery client id with an optional equipment id.
 */
using System;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface IShootingGalleryPair
    {
        Guid Id { get; }

        string Name { get; }

        Guid? ShootingGalleryClientId { get; }

        Guid? ShootingGalleryEquipmentId { get; }
    }
}
