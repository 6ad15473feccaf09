/*
 * Older target game modes, flagged by Obsolete at every use.
 */
using System;

namespace TalroDor.Common.Enums
{
    [Obsolete("replaced with gamemodetype")]
    public enum TargetGameMode
    {
        TacticalAssault,
        TacticalCourse,
        ShootingGallery,
        SimonSays
    }
}
