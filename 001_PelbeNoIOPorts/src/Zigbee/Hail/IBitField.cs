namespace PelbeNo.IO.Ports.Zigbee.Hail
{
    /// <summary>
    /// Marks a struct whose properties are packed into one value by their BitFieldInfo offsets and
    /// lengths (see BitFieldUtility and BitFieldExtensions).
    /// </summary>
    public interface IBitField
    {
    }
}
