/*
 * Wraps a reservation transport model as a row on the session management page. Each row carries
 * the page's shared delete command and its own command that switches the order status between
 * Comped and Unpaid. The toggle is blocked when the row was created in point-of-sales mode.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Web.Data.TransferModels;
using PelbeNo.Common.Enums;
using PelbeNo.Windows.Commands;

namespace TalroDor.Desktop.ViewModels
{
	public class SessionManagementReservationViewModel : BaseReservationViewModel
	{
		public SessionManagementReservationViewModel(FacilitySessionReservationTransportModel model, ICommand deleteCommand, bool isUsingPointOfSales) : base(model)
		{
			DeleteCommand = deleteCommand;
			ToggleMarkPaidCommand = new RelayCommand(p => ToggleMarkPaid());
			IsUsingPointOfSales = isUsingPointOfSales;
		}

		public ICommand ToggleMarkPaidCommand
		{
			get => GetValue<SessionManagementReservationViewModel, ICommand>(c => c.ToggleMarkPaidCommand);
			set => SetValue<SessionManagementReservationViewModel, ICommand>(c => c.ToggleMarkPaidCommand, value);
		}

		/// <summary>
		/// True only outside point-of-sales mode and only while the status is Comped or Unpaid.
		/// </summary>
		public bool CanToggleMarkPaid => !IsUsingPointOfSales && (OrderStatus == OrderStatus.Comped || OrderStatus == OrderStatus.Unpaid);
		public ICommand DeleteCommand
		{
			get => GetValue<SessionManagementReservationViewModel, ICommand>(c => c.DeleteCommand);
			set => SetValue<SessionManagementReservationViewModel, ICommand>(c => c.DeleteCommand, value);
		}

		private bool IsUsingPointOfSales { get; }

		private void ToggleMarkPaid()
		{
			if (!CanToggleMarkPaid || OrderStatus == OrderStatus.PaidInCash) return;
			// Flips the status: Comped becomes Unpaid, and Unpaid becomes Comped.
			OrderStatus = OrderStatus == OrderStatus.Comped ? OrderStatus.Unpaid : OrderStatus.Comped;
		}
	}
}
