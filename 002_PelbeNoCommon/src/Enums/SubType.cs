namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Values are implicit from zero; new subtypes belong at the end so stored or transmitted
    /// numbers keep their meaning.
    /// </summary>
    public enum SubType : short
    {
        Default,
        Custom,
        M4Sniper,
        M4Light,
        M4Medium,
        M4Heavy,
        PistolExtendedMagazine,
        TILane1,
        TILane2,
        HeroBlastStandard,
        HeroBlastBlast,
        HeroBlastCommando,
        HeroBlastMedic,
        AR15,
        InvictusStandard,
        InvictusTitan,
        InvictusCommando,
        InvictusMedic,
        IrShotgunLED,
        IrShotgunLaser
    }
}
