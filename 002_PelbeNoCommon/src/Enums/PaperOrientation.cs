namespace PelbeNo.Common.Enums
{
    /// <summary>
    /// Specifies the different paper orientations for generating a PDF.
    /// </summary>
    public enum PaperOrientation
    {
        /// <summary>
        /// Specifies that the paper size will be in portrait orientation.
        /// </summary>
        Portrait = 0,

        /// <summary>
        /// Specifies that the paper size will be in landscape orientation.
        /// </summary>
        Landscape = 1,
    }
}
