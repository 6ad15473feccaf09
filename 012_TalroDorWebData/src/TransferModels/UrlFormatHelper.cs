/*
 * Holds seven URL and format strings supplied at construction: level icons, tracker, unsubscribe,
 * facility index, license request and the content logo. The values are read-only from outside.
 */
namespace TalroDor.Web.Data.TransferModels;

public class UrlFormatHelper
{
    /// <summary>
    /// Arguments are stored as given; none are checked for null or validated.
    /// </summary>
    public UrlFormatHelper(string largeLevelIconUrlFormat, string smallLevelIconUrlFormat, string unsubscribeUrlFormat, string trackerUrlFormat, string facilityIndexFormat, string facilityLicenseRequestFormat, string conentImagesLogoUrl)
    {
        ConentImagesLogoUrl = conentImagesLogoUrl;
        FacilityLicenseRequestFormat = facilityLicenseRequestFormat;
        FacilityIndexFormat = facilityIndexFormat;
        TrackerUrlFormat = trackerUrlFormat;
        UnsubscribeUrlFormat = unsubscribeUrlFormat;
        SmallLevelIconUrlFormat = smallLevelIconUrlFormat;
        LargeLevelIconUrlFormat = largeLevelIconUrlFormat;
    }

    /// <summary>
    /// Private setters mean these values cannot be changed from outside after construction.
    /// </summary>
    public string LargeLevelIconUrlFormat { get; private set; }
    public string SmallLevelIconUrlFormat { get; private set; }

    public string TrackerUrlFormat { get; private set; }
    public string UnsubscribeUrlFormat { get; private set; }

    public string FacilityIndexFormat { get; private set; }

    public string FacilityLicenseRequestFormat { get; private set; }

    public string ConentImagesLogoUrl { get; private set; }
}
