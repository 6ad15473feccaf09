/*
 * Attribute for one class or struct giving its total bit width; the constructor rejects counts
 * outside 1 to 64 with ArgumentOutOfRangeException, so BitCount always lies in that range.
 */
using System;

namespace PelbeNo.Common.Attributes;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false)]
public sealed class BitFieldNumberOfBitsAttribute : Attribute
{
    public BitFieldNumberOfBitsAttribute(byte bitCount)
    {
        if (bitCount < 1 || bitCount > 64)
        {
            throw new ArgumentOutOfRangeException("bitCount", bitCount, "The number of bits must be between 1 and 64.");
        }

        BitCount = bitCount;
    }

    public byte BitCount { get; private set; }
}
