namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// When a data grid cell shows its editor.
    /// </summary>
    public enum DataCellDisplayMode
    {
        Always,
        MouseOverAndEdit
    }
}
