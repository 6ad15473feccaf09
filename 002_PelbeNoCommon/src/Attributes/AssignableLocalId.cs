/*
 * Empty marker attribute with no data; lacking AttributeUsage, it may mark any target.
 */
using System;

namespace PelbeNo.Common.Attributes;

public class AssignableLocalId : Attribute
{
}
