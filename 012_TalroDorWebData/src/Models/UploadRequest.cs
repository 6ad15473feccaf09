/*
 * Carries the language resources of an upload. Both constructors start from an empty Collection,
 * and the second copies each item of the given sequence into it in order.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace TalroDor.Web.Data.Models
{
    public class UploadRequest
    {
        public UploadRequest()
        {
            LanguageResources = new Collection<LanguageResource>();
        }

        public UploadRequest(IEnumerable<LanguageResource> languageResources) : this()
        {
            // A null sequence throws here; an empty one leaves the collection empty.
            foreach (LanguageResource languageResource in languageResources)
            {
                Add(languageResource);
            }
        }
        
        public Collection<LanguageResource> LanguageResources { get; set; } 

        private void Add(LanguageResource languageResource)
        {
            LanguageResources.Add(languageResource);
        }
    }
}
