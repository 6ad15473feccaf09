/*
 * Reports the outcome of a data change to the UI. Success has three states: true, false, or null
 * for a plain message. A message and a flag say whether to show it. Constructors chain down to the
 * message constructor, which sets ShowResult only for a non-empty message. Every Display method
 * routes through DisplayModal, which always shows the result.
 */
using PelbeNo.Common.Languages;

namespace TalroDor.Web.Data.TransferModels
{
    public class DatabaseOperationResult
    {
        #region Constructors
        public DatabaseOperationResult()
        {

        }

        /// <summary>
        /// Success without a message leaves ShowResult false, so nothing is shown.
        /// </summary>
        public DatabaseOperationResult(bool? success)
            : this(success, null)
        {

        }

        public DatabaseOperationResult(bool? success, string message)
            : this(message)
        {
            Success = success;
        }

        public DatabaseOperationResult(string message)
        {
            if (!string.IsNullOrEmpty(message))
            {
                ShowResult = true;
                Message = message;
            }
        }
        #endregion Constructors

        #region Properties
        public bool? Success { get; set; }

        public string Message { get; set; }

        public bool ShowResult { get; set; }

        public string RedirectUrl { get; set; }

        public object ModelResult { get; set; }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Overwrites all three display fields together, so an earlier message or outcome does not
        /// survive.
        /// </summary>
        public void DisplayModal(bool? success, string message)
        {
            ShowResult = true;
            Success = success;
            Message = message;
        }

        public void DisplayModalSuccess()
        {
            DisplayModalSuccess(DisplayResources.UpdateSuccessful);
        }

        public void DisplayModalSuccess(string message)
        {
            DisplayModal(true, message);
        }

        public void DisplayModelMessage(string message)
        {
            DisplayModal(null, message);
        }

        public void DisplayModelError()
        {
            DisplayModelError(DisplayResources.UpdateFailed);
        }

        public void DisplayModelError(string message)
        {
            DisplayModal(false, message);
        }
        #endregion Methods

        #region Property Summaries
        /// <summary>
        /// A null outcome counts as not successful.
        /// </summary>
        public bool IsSuccessful { get { return Success.HasValue ? Success.Value : false; } }
        #endregion Property Summaries
    }
}
