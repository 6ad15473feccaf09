/*
 * Compares uploaded language resources with existing queued resources keyed by ResourceValue.
 * TryCheck walks each uploaded resource in turn. A match moves the existing resource from queued
 * to found, and an unmatched value becomes a new active resource unless an equal value was already
 * added. NewBarracksResources then lists the additions, and BarracksResourcesToUpdate flips
 * activation flags, so both must be read only after TryCheck.
 */
using System.Collections.Generic;
using System;
using System.Linq;


namespace TalroDor.Web.Data.Models
{
    public class UploadRequestChecker
    {
        /// <summary>
        /// The result is lazy: IsActive changes only while it is enumerated, and a second
        /// enumeration returns nothing because the flags have already flipped. Example: with A
        /// active, B inactive and C active queued, uploading A, B and D gives updates B, now
        /// active, and C, now inactive, plus new D.
        /// </summary>
        public IEnumerable<BarracksResource> BarracksResourcesToUpdate
        {
            get
            {
                //
                // At the end of the process, "found" resources now, for sure, need to become active.
                // While any "queued" resource that was not found, now, needs to become deactivated.
                //
                return GetActivatedBarracksResources().Concat(GetDeactivatedBarracksResources());
            }
        }

        /// <summary>
        /// Message stays null after success; on failure it holds the full exception text from
        /// e.ToString().
        /// </summary>
        public string Message { get; private set; }

        public IEnumerable<BarracksResource> NewBarracksResources
        {
            get
            {
                return _newBarracksResources;
            }
        }

        private readonly IDictionary<string, BarracksResource> _queuedBarracksResources;
        private readonly UploadRequest _uploadRequest;
        private readonly IDictionary<string, BarracksResource> _foundBarracksResources = new Dictionary<string, BarracksResource>();
        private readonly List<BarracksResource> _newBarracksResources = new List<BarracksResource>();

        private IEnumerable<LanguageResource> LanguageResources
        {
            get
            {
                return _uploadRequest.LanguageResources;
            }
        }

        public UploadRequestChecker(UploadRequest uploadRequest, IEnumerable<BarracksResource> queuedBarracksResources)
        {
            _uploadRequest = uploadRequest;
            // ToDictionary throws on duplicate ResourceValue keys here in the constructor, outside
            // TryCheck's catch; lookups by key are case-sensitive.
            _queuedBarracksResources = queuedBarracksResources.ToDictionary(x => x.ResourceValue);
        }

        public bool TryCheck()
        {
            try
            {
                Check();
            }
            catch (Exception e)
            {
                // Resources handled before the exception stay moved to found or added as new, so a
                // failed checker is left partly filled.
                Message = e.ToString();
                return false;
            }

            return true;
        }

        private void AddNewBarracksResource(LanguageResource languageResource)
        {
            var barracksResource = new BarracksResource
                                       {
                                           ResourceValue = languageResource.Value,
                                           Key = languageResource.Name,
                                           Description = languageResource.Comment,
                                           IsActive = true // All new keys are defaulting to active
                                       };

            _newBarracksResources.Add(barracksResource);
        }

        private bool BarracksResourceIsFoundOrQueued(string key)
        {
            if (_foundBarracksResources.ContainsKey(key))
            {
                return true;
            }

            if (!_queuedBarracksResources.ContainsKey(key))
            {
                return false;
            }

            // Moving the match out of queued is what keeps it from being deactivated later; a
            // repeat of the same value then hits the found check first.
            MoveBarracksResourceFromQueuedToFound(key);
            return true;
        }

        private void Check()
        {
            foreach (LanguageResource languageResource in LanguageResources)
            {
                CheckLanguageResource(languageResource);
            }
        }

        private void CheckLanguageResource(LanguageResource languageResource)
        {
            if (BarracksResourceIsFoundOrQueued(languageResource.Value))
            {
                return;
            }
            
            // This duplicate check ignores case, unlike the exact queued lookup: uploading Save
            // and save, with neither queued, adds only one new resource.
            if(DoesNewResourcesContainLanguageResource(languageResource))
            {
                // Do not add a duplicate value.
                return;
            }

            AddNewBarracksResource(languageResource);
        }

        private IEnumerable<BarracksResource> GetActivatedBarracksResources()
        {
            // Only found resources that were inactive are returned, so matches that are already
            // active are left out of the update.
            foreach (BarracksResource foundBarracksResource in _foundBarracksResources.Values.Where(x => !x.IsActive))
            {
                foundBarracksResource.IsActive = true; 
                yield return foundBarracksResource;
            }
        }

        private IEnumerable<BarracksResource> GetDeactivatedBarracksResources()
        {
            // Anything still queued was not in the upload; of those, only the currently active
            // ones are switched off and returned.
            foreach (BarracksResource inactiveLanguageResource in _queuedBarracksResources.Values.Where(x => x.IsActive))
            {
                inactiveLanguageResource.IsActive = false;
                yield return inactiveLanguageResource;
            }
        }

        private void MoveBarracksResourceFromQueuedToFound(string key)
        {
            BarracksResource foundBarracksResource = _queuedBarracksResources[key];
            _queuedBarracksResources.Remove(key);
            _foundBarracksResources.Add(key, foundBarracksResource);
        }

        private bool DoesNewResourcesContainLanguageResource(LanguageResource languageResource)
        {
            return _newBarracksResources.Any(x => x.ResourceValue.Equals(languageResource.Value, StringComparison.OrdinalIgnoreCase));
        }
    }
}
