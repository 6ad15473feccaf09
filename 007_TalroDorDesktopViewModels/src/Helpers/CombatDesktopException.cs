/*
 * Application exception for the desktop combat view models that can carry a separate message for
 * the user. NotificationMessage returns UserMessage when it is set and not empty, and otherwise
 * falls back to the exception's Message.
 */
using System;
using System.Runtime.Serialization;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    [Serializable]
    public class CombatDesktopException : ApplicationException
    {
        /// <summary>
        /// The parameterless form uses a fixed default message.
        /// </summary>
        public CombatDesktopException() : base("CombatWindowsViewModelsException") { }
        public CombatDesktopException( string message ) : base( message ) { }
        public CombatDesktopException( string message , Exception inner ) : base( message , inner ) { }

        protected CombatDesktopException(
            SerializationInfo info ,
            StreamingContext context ) : base( info , context ) { }
        #region UserMessage
        public string UserMessage { get; set; }
        public string NotificationMessage
        {
            get { return string.IsNullOrEmpty(this.UserMessage) ? this.Message : this.UserMessage; }
        }
        #endregion

    }
}
