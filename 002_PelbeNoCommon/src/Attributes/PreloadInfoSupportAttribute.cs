/*
 * Data-free marker attribute; default AttributeUsage allows any target, one instance each.
 */
using System;

namespace PelbeNo.Common.Attributes
{
    public class PreloadInfoSupportAttribute : Attribute { }
}
