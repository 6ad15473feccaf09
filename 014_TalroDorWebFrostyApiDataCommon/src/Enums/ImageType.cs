/*
 * Distinguishes general images from profile images; General is value 0.
 */
namespace TalroDor.Web.FrostyApi.Data.Common.Enums
{
    public enum ImageType
    {
        General,
        Profile
    }
}
