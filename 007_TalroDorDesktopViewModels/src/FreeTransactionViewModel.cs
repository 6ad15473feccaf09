/*
 * A payment entry for a free transaction, with no commands.
 */
namespace TalroDor.Desktop.ViewModels
{
	public class FreeTransactionViewModel : BasePaymentViewModel
	{
		public FreeTransactionViewModel() : base(null, null, PelbeNo.Common.Enums.TransactionType.Free)
		{
		}
	}
}
