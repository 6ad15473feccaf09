/*
 * Defines an empty attribute with no members or usage settings, so it only marks code.
 */
using System;

namespace PelbeNo.Common.Attributes
{
    public class ShootingGalleryAttribute : Attribute { }
}
