/*
 * Empty marker attribute; in AchievementCategoryType it tags only the All member.
 */
using System;

namespace PelbeNo.Common.Attributes
{
    public class ApocalypseAttribute : Attribute { }
}
