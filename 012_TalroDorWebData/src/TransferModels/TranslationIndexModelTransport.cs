/*
 * Carries translator users, resources with their translations, and a time zone, and computes each
 * language's translation completion share.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data.TransferModels
{
    public class TranslationIndexModelTransport
    {
        public TranslationIndexModelTransport(IEnumerable<TranslatorUser> translatorUsers, IEnumerable<BarracksResource> barracksResources, TimeZoneInfo timeZoneInfo)
        {
            TranslatorUsers = translatorUsers;
            BarracksResources = barracksResources;
            TimeZoneInfo = timeZoneInfo;
        }

        public IEnumerable<BarracksResource> BarracksResources { get; private set; }

        public TimeZoneInfo TimeZoneInfo { get; private set; }

        public IEnumerable<TranslatorUser> TranslatorUsers { get; private set; }

        /// <summary>
        /// Counts the language's translations with a non-empty TranslatedValue and divides by the
        /// number of resources, so 3 over 4 resources formats as 75% with no decimals. With no
        /// completed translations it returns the fixed text 0.00%, which also avoids dividing by
        /// zero resources.
        /// </summary>
        public string CountCompletedForLanguage(string language)
        {
            var completedCount = BarracksResources.SelectMany(x => x.BarracksResourceTranslations)
                .Count(x => x.Language == language && !string.IsNullOrEmpty(x.TranslatedValue));

            return completedCount > 0 ? ((double)completedCount / BarracksResources.Count()).ToString("P0") : "0.00%";
        }
    }
}
