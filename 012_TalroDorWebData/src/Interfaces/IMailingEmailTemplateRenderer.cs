/*
 * Declares a mailing renderer exposing Subject and Body text and a Render step taking an
 * unsubscribe identifier and tracker URL.
 */
using System;

namespace TalroDor.Web.Data.Interfaces
{
    public interface IMailingEmailTemplateRenderer
    {
        string Subject
        {
            get;
        }

        string Body
        {
            get;
        }

        void Render(Guid unsubscribeId, string trackerUrl);
    }
}
