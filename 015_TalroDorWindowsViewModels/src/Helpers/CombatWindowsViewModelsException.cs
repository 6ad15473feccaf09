using System;
using System.Linq;
using System.Runtime.Serialization;

namespace TalroDor.Windows.ViewModels.Helpers
{
    /// <summary>
    /// The exception that is thrown when a windows module error occurs.
    /// </summary>
    [Serializable]
    public class CombatWindowsViewModelsException : System.ApplicationException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CombatWindowsViewModelsException"/> class.
        /// </summary>
        /// <remarks>
        /// The following table shows the initial property values for an instance of CombatWindowsViewModelsException.
        /// <list type="table">
        /// <listheader>
        /// <term>Property</term>
        /// <description>Value</description>
        /// </listheader>
        /// <item>
        /// <term>InnerException</term>
        /// <description>A null reference (Nothing in Visual Basic).</description>
        /// </item>
        /// <item>
        /// <term>Message</term>
        /// <description>The error message string: "CombatWindowsViewModelsException".</description>
        /// </item>
        /// </list>
        /// </remarks>
        public CombatWindowsViewModelsException()
            : base("CombatWindowsViewModelsException") { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CombatWindowsViewModelsException"/> class.
        /// </summary>
        /// <param name="message">A error message that describes the error. </param>
        /// <remarks>The content of the <em>message</em> parameter is intended to be understood by humans. The caller of this constructor is required to ensure that this string has been localized for the current system culture.
        /// The following table shows the initial property values for an instance of CombatWindowsViewModelsException.
        /// <list type="table">
        /// <listheader>
        /// <term>Property</term>
        /// <description>Value</description>
        /// </listheader>
        /// <item>
        /// <term>InnerException</term>
        /// <description>A null reference (Nothing in Visual Basic).</description>
        /// </item>
        /// <item>
        /// <term>Message</term>
        /// <description>The error message string.</description>
        /// </item>
        /// </list>
        /// </remarks>
        public CombatWindowsViewModelsException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CombatWindowsViewModelsException"/> class.
        /// </summary>
        /// <param name="message">A error message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception. If the <em>inner</em> parameter is not a null reference (Nothing in Visual Basic), the current exception is raised in a catch block that handles the inner exception.</param>
        /// <remarks>An exception that is thrown as a direct result of a previous exception should include a reference to the previous exception in the <see cref="Exception.InnerException"/> property. The <em>InnerException</em> property returns the same value that is passed into the constructor, or a null reference (<em>Nothing</em> in Visual Basic) if the <em>InnerException</em> property does not supply the inner exception value to the constructor.
        /// The content of the <em>message</em> parameter is intended to be understood by humans. The caller of this constructor is required to ensure that this string has been localized for the current system culture.
        /// 
        /// The following table shows the initial property values for an instance of CombatWindowsViewModelsException.
        /// <list type="table">
        /// <listheader>
        /// <term>Property</term>
        /// <description>Value</description>
        /// </listheader>
        /// <item>
        /// <term>InnerException</term>
        /// <description>The inner exception reference.</description>
        /// </item>
        /// <item>
        /// <term>Message</term>
        /// <description>The error message string.</description>
        /// </item>
        /// </list>
        /// </remarks>
        public CombatWindowsViewModelsException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="CombatWindowsViewModelsException"/> class.
        /// </summary>
        /// <param name="info">All the necessary information to reconstruct the object.</param>
        /// <param name="context">The source, as well as the destination.</param>
        /// <remarks>
        /// This constructor supports .NET infrastructure and is not intended to be used directly from your code.
        /// </remarks>
        protected CombatWindowsViewModelsException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
