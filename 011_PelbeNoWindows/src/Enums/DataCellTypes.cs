namespace PelbeNo.Windows.Enums
{
    /// <summary>
    /// The kind of editor a data grid cell shows.
    /// </summary>
    public enum DataCellTypes
    {
        NotApplicable,
        Text,
        Number,
        Date,
        Checkbox,
        ToggleCheckbox,
        Combobox
    }
}
