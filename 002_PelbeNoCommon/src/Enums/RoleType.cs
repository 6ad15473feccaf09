namespace PelbeNo.Common.Enums
{
    using System.ComponentModel.DataAnnotations;
    using PelbeNo.Common.Languages;

    /// <summary>
    /// Specifies the available roles type for this match.
    /// </summary>
    public enum RoleType
    {
        /// <summary>
        /// Specifies a custom role type.
        /// </summary>
        Custom = 0,

        /// <summary>
        /// Specifies a player role type.
        /// </summary>
        Player = 1,

        /// <summary>
        /// Specifies a bad guy role type.
        /// </summary>
        BadGuys = 2,

        /// <summary>
        /// Specifies a good guy role type.
        /// </summary>
        GoodGuys = 3,

        /// <summary>
        /// Specifies a juggernaut role type.
        /// </summary>
        Juggernaut = 4,

        /// <summary>
        /// Specifies a judge role type.
        /// </summary>
        JudgeDredd = 5,

        /// <summary>
        /// Specifies a medic role type.
        /// </summary>
        Medic = 6,

        /// <summary>
        /// Specifies a machine gunner role type.
        /// </summary>
        MachineGunner = 7,

        /// <summary>
        /// Specifies an accessory role type.
        /// </summary>
        Accessory = 8,

        /// <summary>
        /// Specifies a infected role type.
        /// </summary>
        Infected,

        /// <summary>
        /// Specifies a John Connor role type.
        /// </summary>
        JohnConnor,
    }
}
