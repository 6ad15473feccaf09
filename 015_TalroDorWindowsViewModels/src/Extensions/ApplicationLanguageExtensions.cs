/*
 * Maps the application's language choice to a culture code and lists the choices offered for
 * display. ToLanguageCode returns a fixed culture code for each named language and the current
 * thread's UI culture for WindowsCulture, while AvailableValues pairs each of the four values with
 * the label shown for it.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using TalroDor.Windows.ViewModels.Enums;

using TalroDor.Common.Enums;

using PelbeNo.Common.Enums;
using PelbeNo.Common.Languages;

namespace TalroDor.Windows.ViewModels.Extensions
{
    public static class ApplicationLanguageExtensions
    {
        /// <summary>
        /// Throws ArgumentOutOfRangeException for any value without a case below, so a new enum
        /// member needs its own case here.
        /// </summary>
        public static string ToLanguageCode(this ApplicationLanguage language)
        {
            switch (language)
            {
                case ApplicationLanguage.WindowsCulture:
                    // Read from the calling thread on every call, so the result can differ between
                    // threads or after that thread's UI culture changes.
                    return Thread.CurrentThread.CurrentUICulture.ToString();

                case ApplicationLanguage.English:
                    return "en-US";

                case ApplicationLanguage.Spanish:
                    return "es-ES";

                case ApplicationLanguage.German:
                    return "de-DE";

                default:
                    throw new ArgumentOutOfRangeException("language");
            }
        }

        /// <summary>
        /// A public static field, so callers can change this list. Each named language is labelled
        /// in that language, and the WindowsCulture label comes from the display resources.
        /// </summary>
        public static List<EnumDisplay<ApplicationLanguage>> AvailableValues = new List<EnumDisplay<ApplicationLanguage>>
                                                                                   {
                                                                                       new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.WindowsCulture, DisplayResources.DefaultCulture),
                                                                                       new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.English, "English"),
                                                                                       new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.Spanish, "Español"),
                                                                                       new EnumDisplay<ApplicationLanguage>(ApplicationLanguage.German, "Deutsch"), 
                                                                                   };
    }
}
