/*
 * Attribute for one property or field giving its bit Offset and Length as bytes; neither value is
 * range-checked here.
 */
using System;

namespace PelbeNo.Common.Attributes;

[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
public sealed class BitFieldInfoAttribute : Attribute
{
    public BitFieldInfoAttribute(byte offset, byte length)
    {
        Offset = offset;
        Length = length;
    }

    public byte Offset { get; private set; }
    public byte Length { get; private set; }
}
