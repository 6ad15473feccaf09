using System;

namespace PelbeNo.Common.Attributes
{
    /// <summary>
    /// Marker that tags the achievement categories shown for DraveZo.
    /// </summary>
    public class DraveZoAttribute : Attribute { }
}
