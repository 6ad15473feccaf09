using System;
using PelbeNo.IO.Ports.Services;

namespace PelbeNo.IO.Ports.SRRF.Enums
{
    /// <summary>
    /// Each member is a single bit, so one status byte can report several states at once. For
    /// example, 9 means WasHit plus InSesison.
    /// </summary>
    [Flags]
    public enum StressXStatus : byte
    {
        #region Fields

        /// <summary>
        /// The was hit status
        /// </summary>
        WasHit = 1,

        /// <summary>
        /// The show apparatus is in use
        /// </summary>
        ShockingEffect = 2,

        /// <summary>
        /// The low battery status
        /// </summary>
        LowBattery = 4,

        /// <summary>
        /// The apparatus is in session
        /// </summary>
        InSesison = 8,

        /// <summary>
        /// The apparatus is in sync mode.
        /// </summary>
        InSyncMode = 16,

        #endregion
    }
}
