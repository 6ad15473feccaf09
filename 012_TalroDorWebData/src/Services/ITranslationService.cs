/*
 * Declares access to BarracksResource entries and their translations. It covers listing resources
 * and loading translations by resource value or by language. It also covers history and index
 * models, and updating or uploading translations with a DatabaseOperationResult outcome.
 */
using TalroDor.Web.Data.Models;
using TalroDor.Web.Data.TransferModels;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.Services
{

    public interface ITranslationService
    {
        IEnumerable<BarracksResource> GetBarracksResources();

        IEnumerable<BarracksResourceTranslation> LoadBarracksResourceTranslationsForResourceValue(string resourceValue);

        BarracksResource LoadCompletedTransactionsByKey(Guid id);

        HistoryModelTransport LoadHistoryModelTransport();

        /// <summary>
        /// The caller supplies isAdmin along with userId.
        /// </summary>
        TranslationIndexModelTransport LoadTranslationIndexModelTransport(int userId, bool isAdmin);

        IEnumerable<BarracksResource> LoadTranslationsForLanguage(string language);

        DatabaseOperationResult UpdateTranslation(BarracksResourceTranslation barracksResourceTranslation, int userId);

        DatabaseOperationResult UploadTranslations(UploadRequestChecker uploadRequestChecker);
    }
}
