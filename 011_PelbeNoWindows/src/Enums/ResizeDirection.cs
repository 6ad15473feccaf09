namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// The edge or corner a window is resized from; the values are the offsets Windows adds to its
    /// size command for each edge.
    /// </summary>
    public enum ResizeDirection
    {
        Left = 1,
        Right = 2,
        Top = 3,
        TopLeft = 4,
        TopRight = 5,
        Bottom = 6,
        BottomLeft = 7,
        BottomRight = 8
    }
}
