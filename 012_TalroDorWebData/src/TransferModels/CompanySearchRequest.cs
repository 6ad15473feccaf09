/*
 * Holds a raw search criteria string. IsGetAll is true when that string is null or empty, and
 * GetCriterians reparses it through CriterianParser on every call.
 */
using TalroDor.Web.Data.Helpers;
using System.Collections.Generic;

namespace TalroDor.Web.Data.TransferModels
{
    public class CompanySearchRequest
    {
        private readonly string _criteria;

        public CompanySearchRequest(string criteria)
        {
            _criteria = criteria;
        }

        public IEnumerable<Criterian> GetCriterians()
        {
            return CriterianParser.Parse(_criteria);
        }

        public bool IsGetAll => string.IsNullOrEmpty(_criteria);
    }
}
