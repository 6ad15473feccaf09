/*
 * Adds a sign-in requirement to the licensed combat page. It stores the name of the signed-in
 * user, and when the page loads with no stored name it publishes a request to show the login
 * prompt, unless a subclass turns the requirement off or allows offline access.
 */
using TalroDor.Common.Extensions;
using TalroDor.Web.Data.Client;
using TalroDor.Windows.ViewModels.EventArguments;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common;

namespace TalroDor.Windows.ViewModels
{
    public class AuthenticatedPageViewModel<T> : CombatPageViewModel<T>, IAuthenticatedPageViewModel
        where T : CombatPageViewModel<T>
    {
        public AuthenticatedPageViewModel(string pageName, string category, string featureComponentId) 
            : base(pageName, category, featureComponentId)
        {
            // Resolved from the shared container during construction, so subclasses can use it
            // before the page is loaded.
            WebApiService = Container.GetObject<IWebApiService>();
        }

        protected IWebApiService WebApiService { get; set; }

        /// <summary>
        /// Sign-in state comes only from the stored name, so null or empty counts as signed out.
        /// </summary>
        protected bool IsAuthenticated { get { return !string.IsNullOrEmpty(AuthenticatedUser); } }
        protected string AuthenticatedUser { get; private set; }

        protected virtual bool RequiresAuthentication { get { return true; } }
        protected virtual bool EnableOfflineAccess { get { return false; } }

        public override void PageLoaded()
        {
            base.PageLoaded();

            // The prompt needs all three conditions. For example, a subclass that returns true
            // from EnableOfflineAccess never prompts, even when signed out.
            if (!IsAuthenticated && RequiresAuthentication && !EnableOfflineAccess)
            {
                EventHub.Publish(new ShowLoginEventArgs(this, true));
            }
        }

        /// <summary>
        /// This is the only setter for the user name. It publishes nothing, so the prompt check in
        /// PageLoaded runs again only on the next load.
        /// </summary>
        public void MarkAuthenticated(string username)
        {
            AuthenticatedUser = username;
        }
    }
}
