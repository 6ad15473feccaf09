/*
 * Empty marker attribute; it tags AchievementCategoryType members 0 to 36 except four.
 */
using System;

namespace PelbeNo.Common.Attributes
{
    public class TacticalAttribute : Attribute { }
}
