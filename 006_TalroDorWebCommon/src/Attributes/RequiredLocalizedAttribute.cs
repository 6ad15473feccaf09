/*
 * Required-field validation whose error text is taken from the RequiredField entry of
 * DisplayResources rather than a fixed string.
 */
using PelbeNo.Common.Languages;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Web.Common.Attributes
{
    public class RequiredLocalizedAttribute : RequiredAttribute
    {
        public RequiredLocalizedAttribute()
        {
            ErrorMessageResourceType = typeof(DisplayResources);
            ErrorMessageResourceName = "RequiredField";
        }
    }
}
