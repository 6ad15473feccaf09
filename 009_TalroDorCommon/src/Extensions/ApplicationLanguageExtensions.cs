/*
 * Maps each ApplicationLanguage to a culture code string and lists the languages offered to users
 * with their display labels. ToLanguageCode reads the current thread's UI culture for
 * WindowsCulture, so that result depends on the calling thread, while the other languages return
 * fixed codes.
 */
using TalroDor.Common.Enums;
using System;
using System.Collections.Generic;
using System.Threading;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Common.Extensions
{
    public static class ApplicationLanguageExtensions
    {
        public static string ToLanguageCode(this ApplicationLanguage language)
        {
            switch (language)
            {
                case ApplicationLanguage.WindowsCulture: return Thread.CurrentThread.CurrentUICulture.ToString();
                case ApplicationLanguage.English: return "en-US";
                case ApplicationLanguage.Spanish: return "es";
                case ApplicationLanguage.German: return "de";
                case ApplicationLanguage.French: return "fr";
                case ApplicationLanguage.Arabic: return "ar";

                // Any value without a case here throws, rather than falling back to a default
                // code.
                default: throw new ArgumentOutOfRangeException(nameof(language));
            }
        }

        /// <summary>
        /// The WindowsCulture entry takes its label from DisplayResources, while the others use
        /// fixed strings; callers receive the entries in this order.
        /// </summary>
        public static List<EnumDisplay<ApplicationLanguage>> AvailableValues = new List<EnumDisplay<ApplicationLanguage>>
        {
            new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.WindowsCulture, DisplayResources.DefaultCulture),
            new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.English, "English"),
            new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.Spanish, "Español"),
            new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.German, "Deutsch"),
            new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.French, "French"),
            new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.Arabic, "Arabic")
        };
    }
}
