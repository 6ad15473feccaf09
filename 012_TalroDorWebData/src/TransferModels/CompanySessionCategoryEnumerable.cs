/*
 * Lists session categories sorted by name, with an optional "None" placeholder first. The
 * placeholder has an empty Guid. Enumeration is lazy and sorts the source again on every pass. The
 * same placeholder instance is yielded each time.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
	public class CompanySessionCategoryEnumerable : IEnumerable<CompanySessionCategory>
	{
		private readonly IEnumerable<CompanySessionCategory> _companySessionCategories;
		private readonly bool _includeDefault;
		/// <summary>
		/// The placeholder's empty Guid lets callers tell the "None" choice apart from real
		/// categories.
		/// </summary>
		private readonly CompanySessionCategory _companySessionCategory = new CompanySessionCategory { Id = System.Guid.Empty, Name = DisplayResources.None };

		public CompanySessionCategoryEnumerable(IEnumerable<CompanySessionCategory> companySessionCategories, bool includeDefault)
		{
			_companySessionCategories = companySessionCategories; 
			_includeDefault = includeDefault;
		}

		public IEnumerator<CompanySessionCategory> GetEnumerator()
		{
			if (_includeDefault)
			{
				yield return _companySessionCategory;
			}

			foreach (var companySessionCategory in _companySessionCategories.OrderBy(x => x.Name))
			{
				yield return companySessionCategory;
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
