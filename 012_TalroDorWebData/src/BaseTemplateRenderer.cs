/*
 * Wraps a TemplateRenderer whose key/value table is built from a composite of template maps. A
 * subclass must call InitTemplateMaps before Render or Update, because both use the fields it
 * sets. Update copies the composite's current pairs into the renderer again, so later renders see
 * the new values.
 */
using TalroDor.Web.Data.Interfaces;
using TalroDor.Web.Common.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace TalroDor.Web.Data
{
	public abstract class BaseTemplateRenderer
	{
		#region Member Variables

		private TemplateMapCompositeCollection _templateMapCompositeCollection;

		private TemplateRenderer _templateRenderer;

		#endregion

		#region Public Member Functions

		public string Render(string template)
		{
			return _templateRenderer.Render(template);
		}

		#endregion

		#region Protected Member Functions

		protected void Update()
		{
			foreach (var keyValuePair in _templateMapCompositeCollection.KeyValuePairs)
			{
				_templateRenderer[keyValuePair.Key] = keyValuePair.Value;
			}
		}

		protected void InitTemplateMaps(IEnumerable<ITemplateMap> templateMaps)
		{
			_templateMapCompositeCollection = new TemplateMapCompositeCollection(templateMaps);

			// ToDictionary throws if two maps produce the same key.
			var dictionary = _templateMapCompositeCollection.KeyValuePairs.ToDictionary(x => x.Key, x => x.Value);

			_templateRenderer = new TemplateRenderer(dictionary);
		}

		#endregion
	}
}
