/*
 * Bit flags where Default equals Itself (1) and WithMembers joins Itself and Members (3).
 */
using System;

namespace TalroDor.Desktop.ViewModels.Annotations
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,

        Itself = 0x0001,

        Members = 0x0002,

        WithMembers = Itself | Members
    }
}
