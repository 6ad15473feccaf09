/*
 * Translation of one resource into one language, linked by foreign keys to that resource and to
 * its translator. It exposes a blank-text check and a copy helper that refreshes the update time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.Models
{
    public class BarracksResourceTranslation
    {
        public BarracksResourceTranslation()
        {
            Id = Guid.NewGuid();
        }

        public virtual BarracksResource BarracksResource { get; set; }

        [ForeignKey("BarracksResource")]
        public Guid BarracksResourceId { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public string Language { get; set; }

        public string TranslatedValue { get; set; }

        public virtual TranslatorUser TranslatorUser { get; set; }

        [ForeignKey("TranslatorUser")]
        public Guid TranslatorUserId { get; set; }

        public DateTime UpdatedDateTime { get; set; }

        /// <summary>
        /// Whitespace-only text counts as blank because it is trimmed before the IsNullOrEmpty
        /// extension check. The null test runs first, so Trim is never called on null.
        /// </summary>
        public bool TranslatedValueIsNullOrEmpty
        {
            get
            {
                return TranslatedValue == null || TranslatedValue.Trim().IsNullOrEmpty();
            }
        }

        public void Copy(BarracksResourceTranslation barracksResourceTranslation)
        {
            BarracksResourceId = barracksResourceTranslation.BarracksResourceId;
            Language = barracksResourceTranslation.Language;
            TranslatedValue = barracksResourceTranslation.TranslatedValue;
            TranslatorUserId = barracksResourceTranslation.TranslatorUserId;
            // The source's timestamp is not copied; the target is stamped with the current UTC
            // time instead, and its Id stays unchanged.
            UpdatedDateTime = DateTime.UtcNow;
        }
    }
}
