/*
 * Bundles a set of BarracksResourceTranslation records with a TimeZoneInfo. Both are set only in
 * the constructor, and the translations are stored as the passed sequence rather than copied.
 */
using System;
using System.Collections.Generic;
using TalroDor.Web.Data.Models;

namespace TalroDor.Web.Data.TransferModels
{
    public class HistoryModelTransport
    {
        #region Constructors

        public HistoryModelTransport(IEnumerable<BarracksResourceTranslation> barracksResourceTranslations, TimeZoneInfo timeZoneInfo)
        {
            BarracksResourceTranslations = barracksResourceTranslations;
            TimeZoneInfo = timeZoneInfo;
        }

        #endregion

        #region Public Properties

        public IEnumerable<BarracksResourceTranslation> BarracksResourceTranslations { get; private set; }

        public TimeZoneInfo TimeZoneInfo { get; private set; }

        #endregion
    }
}
