namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// A direction on screen.
    /// </summary>
    public enum Direction
    {
        Up,
        Down,
        Left,
        Right
    }
}
