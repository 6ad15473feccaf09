/*
 * Bit flags choosing registration options; All ORs the six single bits into 63 (1+2+4+8+16+32), so
 * a new flag must also be added to All.
 */
using System;

namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    [Flags]
    public enum RegisterFlags
    {
        None = 0,
        AllowUserNameGenerator = 1 << 0,
        SetPassword = 1 << 1,
        SetPhoneNumber = 1 << 2,
        SetBirthday = 1 << 3,
        SetGender = 1 << 4,
        SetZipCode = 1 << 5,
        All = AllowUserNameGenerator | SetPassword | SetPhoneNumber | SetBirthday | SetGender | SetZipCode
    }
}
