/*
 * Loads the stored preview defaults, merges in the built-in ones from LightingService, and passes
 * the whole list back to the show service on Save.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common;
using TalroDor.Data;
using TalroDor.Data.Services;
using TalroDor.Desktop.ViewModels.Shows;
using PelbeNo.Common;
using PelbeNo.IO.Ports;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Desktop.ViewModels
{
    public class ShowPreviewDefaultsEditorViewModel:BaseViewModel<ShowPreviewDefaultsEditorViewModel>
    {
        private readonly IShowService _showService;

        /// <summary>
        /// Chains to the service constructor first, so _showService is set before the body loads
        /// data.
        /// </summary>
        public ShowPreviewDefaultsEditorViewModel():this(Container.GetObject<IShowService>())
        {
            //Get all the available variables
            var allVars = _showService.GetShowPreviewDefaults().ToList();
            // Built-ins are added only when no stored default has the same name, so stored values
            // win: stored A and B plus built-in B and C gives A, B (stored) and C.
            allVars.AddRange(LightingService.ShowPreviewDefaults.Where(x => allVars.All(y => y.Name != x.Name)));
            allVars = allVars.OrderBy(x => x.Name).ToList();
            AllShowPreviewDefaults = allVars;

            if (!AllShowPreviewDefaults.Any())
            {
                AllShowPreviewDefaults = LightingService.ShowPreviewDefaults;
            }
        }

        public ShowPreviewDefaultsEditorViewModel(IShowService showService)
        {
            _showService = showService;
        }

        public IEnumerable<ShowPreviewDefault> AllShowPreviewDefaults
        {
            get { return GetValue<IEnumerable<ShowPreviewDefault>>(c => c.AllShowPreviewDefaults); }
            set { SetValue<IEnumerable<ShowPreviewDefault>>(c => c.AllShowPreviewDefaults, value); }
        }

        /// <summary>
        /// Saves the full merged list, built-ins included; the service-only constructor does not
        /// load this list.
        /// </summary>
        public void Save()
        {
            _showService.SaveShowPreviewDefaults(this.AllShowPreviewDefaults);
        }
    }
}
