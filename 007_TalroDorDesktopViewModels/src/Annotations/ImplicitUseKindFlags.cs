/*
 * Bit flags that combine with OR; Default is Access, Assign and
 * InstantiatedWithFixedConstructorSignature together (0x7), so it leaves out 0x8.
 */
using System;

namespace TalroDor.Desktop.ViewModels.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        Access = 0x1,

        Assign = 0x2,

        InstantiatedWithFixedConstructorSignature = 0x4,

        InstantiatedNoFixedConstructorSignature = 0x8
    }
}
