/*
 * Resource entry with a key, a description, an active flag and a value string, plus translations
 * per language. Its helpers copy editable fields, pick a translation by language and inspect the
 * numbered format placeholders in the value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;

namespace TalroDor.Web.Data.Models
{
    public class BarracksResource
    {
        public BarracksResource()
        {
            Id = Guid.NewGuid();
        }

        public virtual ICollection<BarracksResourceTranslation> BarracksResourceTranslations { get; set; }

        public string Description { get; set; }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public bool IsActive { get; set; }

        public string Key { get; set; }   

        public string ResourceValue { get; set; }        

        /// <summary>
        /// Copies only Description, Key and IsActive; Id, ResourceValue and the translation
        /// collection keep their current values.
        /// </summary>
        public void Copy(BarracksResource barracksResource)
        {
            Description = barracksResource.Description;
            Key = barracksResource.Key;
            IsActive = barracksResource.IsActive;
        }

        public BarracksResourceTranslation GetBarracksResourceTranslationBy(string language)
        {
            // Yields null when the collection is null or when no translation's Language exactly
            // equals the given text.
            return BarracksResourceTranslations?.FirstOrDefault(x => x.Language == language);
        }

        public bool ContainsFormattingPlaceholders()
        {
            return ResourceValue.Contains("{0}");
        }

        /// <summary>
        /// Counts consecutive placeholders from {0} upward and returns the first missing index. For
        /// "{0} of {1}" it finds {0} and {1}, then fails on {2} and returns 2. A gap stops the
        /// count, so "{0} {2}" gives 1.
        /// </summary>
        public Int32 GetIndexOfLastPlaceHolder()
        {
            if (ContainsFormattingPlaceholders() == false)
                return -1;
            else
            {
                var count = 0;
                var placeholder = "{0}";

                while (ResourceValue.Contains(placeholder))
                {
                    placeholder = "{" + ++count + "}";
                }
                return count;
            }
        }
    }
}
