/*
 * Names string encodings; ASCII, the only member, is 0.
 */
namespace PelbeNo.Common.Enums
{
    public enum StringEncoding
    {
        ASCII
    }
}
