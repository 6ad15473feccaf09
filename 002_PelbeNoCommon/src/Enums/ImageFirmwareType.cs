namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the method of version control used when an image is loaded.
    /// </summary>
    public enum ImageFirmwareType : uint
    {
        /// <summary>
        /// The image is an application.
        /// </summary>
        MainApplication,

        /// <summary>
        /// The image is a co-processor image.
        /// </summary>
        CoProcessor
    }
}
