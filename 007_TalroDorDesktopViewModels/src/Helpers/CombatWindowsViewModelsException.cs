/*
 * Defines the exception type for this view-model library, with the usual four constructors,
 * including the serialization one used with the Serializable attribute.
 */
using System;
using System.Runtime.Serialization;

namespace TalroDor.Desktop.ViewModels.Helpers
{
	[Serializable]
    public class CombatWindowsViewModelsException : ApplicationException
	{
        /// <summary>
        /// With no message given, the class name is used as the message.
        /// </summary>
        public CombatWindowsViewModelsException()
            : base("CombatWindowsViewModelsException")
		{
		}

        public CombatWindowsViewModelsException(string message)
			: base(message)
		{
		}

        public CombatWindowsViewModelsException(string message, Exception inner)
			: base(message, inner)
		{
		}

        protected CombatWindowsViewModelsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
