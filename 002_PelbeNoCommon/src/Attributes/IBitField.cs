namespace PelbeNo.Common.Attributes
{
    /// <summary>
    /// A struct packed into one number: each property marked with <see cref="BitFieldInfoAttribute"/>
    /// holds Length bits starting at Offset, the struct's <see cref="BitFieldNumberOfBitsAttribute"/>
    /// gives its size (see BitFieldExtensions).
    /// </summary>
    public interface IBitField
    {
    }
}
