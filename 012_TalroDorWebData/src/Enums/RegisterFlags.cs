using System;

namespace TalroDor.Web.Data.Enums
{
    /// <summary>
    /// Flags that indicate available or required fields on sign in/registration pages.
    /// </summary>
    [Flags]
    public enum RegisterFlags
    {
        None = 0,
        AllowUserNameGenerator = 1,
        SetPassword = 2,
        SetPhoneNumber = 4,
        SetBirthday = 8,
        SetGender = 16,
        SetZipCode = 32,
        /// <summary>
        /// All is every flag combined, 63 (1+2+4+8+16+32), and must be updated whenever a flag is
        /// added.
        /// </summary>
        All = AllowUserNameGenerator | SetPassword | SetPhoneNumber | SetBirthday | SetGender | SetZipCode
    }
}
