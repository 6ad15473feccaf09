/*
 * Models one pairing slot that holds at most one client view model and one equipment view model,
 * plus an id and an editable name. The IP, MAC, team colour, Zigbee address and id properties read
 * through to whichever side is present, and fall back to empty, Blue or null when it is missing.
 * The swap command takes a dragged client or equipment item out of the setup page's unassigned,
 * selected and paired collections. If this slot already held an item of that kind, the old item
 * goes back into each collection the incoming one left. The setup page view model passed in owns
 * those collections.
 */
using System;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.IO.Ports.IP;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;
using TalroDor.Common.Interfaces;

namespace TalroDor.Windows.ViewModels
{
	public class PairedShootingGalleryEquipmentViewModel : BaseViewModel<PairedShootingGalleryEquipmentViewModel>, ISwapTagObject, IShootingGalleryPair
	{
		/// <summary>
		/// The setup page whose collections a swap edits; it is set once in the constructor.
		/// </summary>
		private readonly ShootingGallerySetupPageViewModel _shootingGallerySetupPageViewModel;
		/// <summary>
		/// A brand-new pair gets a fresh Guid, so its id differs from every stored pair.
		/// </summary>
		public PairedShootingGalleryEquipmentViewModel(ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, string name)
			: this(shootingGallerySetupPageViewModel, name, Guid.NewGuid())
		{}

		/// <summary>
		/// Rebuilds a view model from an existing pair and keeps its name and id, so the stored
		/// record and the view model share one identity.
		/// </summary>
		public PairedShootingGalleryEquipmentViewModel(ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, IShootingGalleryPair shootingGalleryPair)
			: this(shootingGallerySetupPageViewModel, shootingGalleryPair.Name, shootingGalleryPair.Id)
		{}

		public PairedShootingGalleryEquipmentViewModel(ShootingGallerySetupPageViewModel shootingGallerySetupPageViewModel, string name, Guid id)
		{
			_shootingGallerySetupPageViewModel = shootingGallerySetupPageViewModel;
			Id = id;
			Name = name;
			// The can-execute handlers always return true, so these commands are always enabled.
			// Whether a drop is allowed is decided by CanSwap(ISwapTagObject), not by the command.
			SwapCommand = new RelayCommand(Swap, _CanSwap);
			EditNameCommand = new RelayCommand(EditName, CanEditName);
			DoneEditNameCommand = new RelayCommand(DoneEditingName, CanDoneEditName);
		}

		public bool HasShootingGalleryClient => ShootingGalleryClientViewModel != null;

		public bool HasShootingGalleryEquipment => ShootingGalleryEquipmentViewModel != null;

		public string IpAddress => !HasShootingGalleryClient ? string.Empty : ShootingGalleryClientViewModel.IpAddress;

		public string MacAddress => !HasShootingGalleryClient ? string.Empty : ShootingGalleryClientViewModel.MacAddress;

		public ICommand EditNameCommand { get; private set; }

		public bool IsEditingName
		{
			get { return GetValue(c => IsEditingName); }
			set { SetValue(c => c.IsEditingName, value); }
		}

		public ICommand DoneEditNameCommand { get; private set; }

		public ShootingGalleryClientViewModel ShootingGalleryClientViewModel
		{
			get { return GetValue(c => c.ShootingGalleryClientViewModel); }
			set { SetValue(c => c.ShootingGalleryClientViewModel, value, x => x.HasShootingGalleryClient); }
		}

		public ShootingGalleryEquipmentViewModel ShootingGalleryEquipmentViewModel
		{
			get { return GetValue(c => c.ShootingGalleryEquipmentViewModel); }
			set { SetValue(c => c.ShootingGalleryEquipmentViewModel, value, x => x.HasShootingGalleryEquipment); }
		}

		public ICommand SwapCommand { get; private set; }

		/// <summary>
		/// With no equipment the pair reports Blue instead of null or a default.
		/// </summary>
		public TeamColor TeamColor => !HasShootingGalleryEquipment ? TeamColor.Blue : ShootingGalleryEquipmentViewModel.TeamColor;

		public string ZigbeeAddress => !HasShootingGalleryEquipment ? string.Empty : ShootingGalleryEquipmentViewModel.ZigbeeAddress;

		/// <summary>
		/// True only when both sides are missing; a pair with just a client or just equipment is
		/// not empty.
		/// </summary>
		public bool IsEmpty => !HasShootingGalleryClient && !HasShootingGalleryEquipment;

		public Guid Id { get; private set; }

		public string Name
		{
			get { return GetValue(c => Name); }
			set { SetValue(c => c.Name, value); }
		}

		public Guid? ShootingGalleryClientId => !HasShootingGalleryClient ? (Guid?) null : ShootingGalleryClientViewModel.Id;

		public Guid? ShootingGalleryEquipmentId => !HasShootingGalleryEquipment ? (Guid?) null : ShootingGalleryEquipmentViewModel.Id;

		/// <summary>
		/// Any drop from the unassigned list is accepted. A client or equipment item is accepted
		/// unless it is the very item this slot already holds, compared with Equals. For example,
		/// if the slot holds client A, dropping A gives false and dropping client B gives true.
		/// Every other type is rejected.
		/// </summary>
		public bool CanSwap(ISwapTagObject swapWith)
		{
			var result = swapWith is UnassignedShootingGalleryDevicesViewModel;
			if (!result)
				result = swapWith is ShootingGalleryClientViewModel && (!HasShootingGalleryClient || !ShootingGalleryClientViewModel.Equals(swapWith));
			
			if (!result)
				result = swapWith is ShootingGalleryEquipmentViewModel && (!HasShootingGalleryEquipment || !ShootingGalleryEquipmentViewModel.Equals(swapWith));

			return result;
		}

		/// <summary>
		/// Always false, so each drag ends after a single swap.
		/// </summary>
		public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
		{
			return false;
		}

		private bool CanDoneEditName(object arg)
		{
			return true;
		}

		private void DoneEditingName(object obj)
		{
			IsEditingName = false;
		}

		private bool CanEditName(object arg)
		{
			return true;
		}

		private void EditName(object obj)
		{
			IsEditingName = true;
		}

		/// <summary>
		/// Without a client the response is ignored and false is returned. Otherwise the held
		/// client's IpAddress is overwritten and true is returned.
		/// </summary>
		public bool UpdateIpAddress(ShootingGalleryClientResponse shootingGalleryClientResponse)
		{
			if (!HasShootingGalleryClient)
				return false;

			ShootingGalleryClientViewModel.IpAddress = shootingGalleryClientResponse.IpAddress;
			return true;
		}

		private bool _CanSwap(object arg)
		{
			return true;
		}

		/// <summary>
		/// Anything other than SwapTagParameters, including null, is ignored. The origination
		/// object is tested for a client first and then for equipment, and any other type does
		/// nothing.
		/// </summary>
		private void Swap(object obj)
		{
			var swapTagParameters = obj as SwapTagParameters;
			if (swapTagParameters == null)
				return;

			if (swapTagParameters.OriginationObject is ShootingGalleryClientViewModel)
			{
				SwapWithShootingGalleryClientViewModel(swapTagParameters.OriginationObject as ShootingGalleryClientViewModel);
				return;
			}
			if (swapTagParameters.OriginationObject is ShootingGalleryEquipmentViewModel)
			{
				SwapWithShootingGalleryEquipmentViewModel(swapTagParameters.OriginationObject as ShootingGalleryEquipmentViewModel);
			}
		}

		/// <summary>
		/// The incoming equipment is first removed from the unassigned list, the selected list and
		/// any other pair, and each result records where it was. The currently held equipment is
		/// read before the final assignment overwrites it, and it is sent back to each of those
		/// places. For example, if pair X holds E1 and pair Y holds E2, dropping E2 on X takes E2
		/// from Y, gives E1 to Y, and then X holds E2. If this slot was empty, nothing is sent
		/// back.
		/// </summary>
		private void SwapWithShootingGalleryEquipmentViewModel(ShootingGalleryEquipmentViewModel shootingGalleryEquipmentViewModel)
		{
			var removedFromUnassigned = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryEquipmentViewModel);
			var removedFromSelectedShootingGalleryEquipmentViewModel = _shootingGallerySetupPageViewModel.RemoveFromSelectedShootingGalleryEquipmentViewModel(shootingGalleryEquipmentViewModel);
			PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel;
			var removedFromPairedDevices = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryEquipmentViewModel, out pairedShootingGalleryEquipmentViewModel);
			if (HasShootingGalleryEquipment)
			{
				if (removedFromPairedDevices)
					pairedShootingGalleryEquipmentViewModel.ShootingGalleryEquipmentViewModel = ShootingGalleryEquipmentViewModel;

				if (removedFromSelectedShootingGalleryEquipmentViewModel)
					_shootingGallerySetupPageViewModel.AddToSelectedShootingGalleryEquipment(ShootingGalleryEquipmentViewModel);

				if (removedFromUnassigned)
					_shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(ShootingGalleryEquipmentViewModel);
			}

			ShootingGalleryEquipmentViewModel = shootingGalleryEquipmentViewModel;
		}

		/// <summary>
		/// Same exchange as for equipment, but there is no selected-list step for clients. The
		/// displaced client goes back to the pair or the unassigned list the incoming client was
		/// taken from.
		/// </summary>
		private void SwapWithShootingGalleryClientViewModel(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
		{
			PairedShootingGalleryEquipmentViewModel pairedShootingGalleryEquipmentViewModel;
			var removedFromUnassigned = _shootingGallerySetupPageViewModel.RemoveFromUnassigned(shootingGalleryClientViewModel);
			var removedFromPairedDevices = _shootingGallerySetupPageViewModel.RemoveFromPairedDevices(shootingGalleryClientViewModel, out pairedShootingGalleryEquipmentViewModel);
			if (HasShootingGalleryClient)
			{
				if (removedFromPairedDevices)
					pairedShootingGalleryEquipmentViewModel.ShootingGalleryClientViewModel = ShootingGalleryClientViewModel;

				if (removedFromUnassigned)
					_shootingGallerySetupPageViewModel.AddShootingGalleryDeviceToUnassigned(ShootingGalleryClientViewModel);
			}

			ShootingGalleryClientViewModel = shootingGalleryClientViewModel;
		}

		/// <summary>
		/// Only nulls both properties; the removed items are not put into any other collection
		/// here.
		/// </summary>
		public void Clear()
		{
			ClearShootingGalleryClientViewModel();
			ClearShootingGalleryEquipmentViewModel();
		}

		public void ClearShootingGalleryEquipmentViewModel()
		{
			ShootingGalleryEquipmentViewModel = null;
		}

		public void ClearShootingGalleryClientViewModel()
		{
			ShootingGalleryClientViewModel = null;
		}

		/// <summary>
		/// False when there is no client; otherwise the held client's Equals decides.
		/// </summary>
		public bool Contains(ShootingGalleryClientViewModel shootingGalleryClientViewModel)
		{
			return HasShootingGalleryClient && ShootingGalleryClientViewModel.Equals(shootingGalleryClientViewModel);
		}
	}
}
