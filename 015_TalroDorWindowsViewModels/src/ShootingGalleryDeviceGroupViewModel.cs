/*
 * Wraps an IArmoryDeviceGroup for display together with an observable list of shooting gallery
 * devices. Id, facility, accessory flag, last update and team colour are read live from the
 * wrapped group. Name is copied and is refreshed only through UpdateGroup. HasDevices and
 * NameDisplay are computed, so the Add, Remove and Clear methods raise their change notifications
 * by hand after each real change to the list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using TalroDor.Windows.ViewModels.Interfaces;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;
using PelbeNo.Windows.Commands;
using PelbeNo.Windows.Controls;
using PelbeNo.Windows.ViewModels;

namespace TalroDor.Windows.ViewModels
{
	public class ShootingGalleryDeviceGroupViewModel : BaseViewModel<ShootingGalleryDeviceGroupViewModel>,
		IArmoryDeviceGroup, ISwapTagObject
	{
		/// <summary>
		/// Replaced by UpdateGroup, after which every pass-through property reflects the new group.
		/// </summary>
		private IArmoryDeviceGroup _armoryDeviceGroup;

		public ShootingGalleryDeviceGroupViewModel(IArmoryDeviceGroup armoryDeviceGroup, IEnumerable<IShootingGalleryDevice> shootingGalleryDevices)
		{
			_armoryDeviceGroup = armoryDeviceGroup;
			Name = _armoryDeviceGroup.Name;
			// The given sequence is copied into this view model's own collection.
			ShootingGalleryDevices = new ObservableCollection<IShootingGalleryDevice>(shootingGalleryDevices);
			SwapCommand = new RelayCommand(SwapWith, CanSwapWith);
		}

		/// <summary>
		/// Starts the group with no devices.
		/// </summary>
		public ShootingGalleryDeviceGroupViewModel(IArmoryDeviceGroup armoryDeviceGroup)
			: this(armoryDeviceGroup, new IShootingGalleryDevice[0])
		{
		}

		/// <summary>
		/// A group named Alpha holding three devices shows "Alpha (3)".
		/// </summary>
		public string NameDisplay => $"{Name} ({ShootingGalleryDevices.Count()})";

		public ObservableCollection<IShootingGalleryDevice> ShootingGalleryDevices { get; private set; }

		/// <summary>
		/// Filters the shared list by runtime type on each read; nothing is cached.
		/// </summary>
		public IEnumerable<ShootingGalleryClientViewModel> ShootingGalleryClientViewModels => ShootingGalleryDevices.OfType<ShootingGalleryClientViewModel>();

		public IEnumerable<ShootingGalleryEquipmentViewModel> ShootingGalleryEquipmentViewModels => ShootingGalleryDevices.OfType<ShootingGalleryEquipmentViewModel>();

		public ICommand SwapCommand { get; private set; }

		public bool HasDevices => ShootingGalleryDevices.Any();

		public Guid FacilityId => _armoryDeviceGroup.FacilityId;

		public Guid Id => _armoryDeviceGroup.Id;

		public bool IsAccessory => _armoryDeviceGroup.IsAccessory;

		public DateTime? LastUpdated => _armoryDeviceGroup.LastUpdated;

		public string Name
		{
			get { return GetValue(c => Name); }
			set { SetValue(c => c.Name, value, c => c.NameDisplay); }
		}

		public TeamColor TeamColor => _armoryDeviceGroup.TeamColor;

		/// <summary>
		/// Only the selected-clients and selected-equipment lists are accepted as drop targets.
		/// </summary>
		public bool CanSwap(ISwapTagObject swapWith)
		{
			return swapWith is SelectedShootingGalleryClientsViewModel
				|| swapWith is SelectedShootingGalleryEquipmentViewModel;
		}

		public bool ShouldContinueSwapping(ISwapTagObject lastSwapWith)
		{
			return false;
		}

		/// <summary>
		/// A device already in the list is skipped silently and raises no notifications.
		/// </summary>
		public void Add(IShootingGalleryDevice shootingGalleryDevice)
		{
			if (ShootingGalleryDevices.Contains(shootingGalleryDevice))
				return;

			ShootingGalleryDevices.Add(shootingGalleryDevice);
			OnPropertyChanged(x => x.HasDevices);
			OnPropertyChanged(x => x.NameDisplay);
		}

		/// <summary>
		/// Null or a device not in the list returns false without notifying. Only a real removal
		/// raises HasDevices and NameDisplay.
		/// </summary>
		public bool Remove(IShootingGalleryDevice shootingGalleryDevice)
		{
			var removed = shootingGalleryDevice != null && ShootingGalleryDevices.Remove(shootingGalleryDevice);
			if (!removed)
				return false;

			OnPropertyChanged(x => x.HasDevices);
			OnPropertyChanged(x => x.NameDisplay);
			return true;
		}

		/// <summary>
		/// An unknown id gives null from FirstOrDefault, which the null check in Remove turns into
		/// false.
		/// </summary>
		public bool Remove(Guid id)
		{
			var shootingGalleryDevice = ShootingGalleryDevices.FirstOrDefault(x => x.Id.Equals(id));
			return Remove(shootingGalleryDevice);
		}

		private bool CanSwapWith(object arg)
		{
			return true;
		}

		private void SwapWith(object obj)
		{
		}

		public void Clear()
		{
			ShootingGalleryDevices.Clear();
			OnPropertyChanged(x => x.HasDevices);
			OnPropertyChanged(x => x.NameDisplay);
		}

		/// <summary>
		/// The equipment is snapshotted with ToArray because removing from ShootingGalleryDevices
		/// while the lazy OfType query enumerates it would throw. When there is no equipment, the
		/// method returns before raising any notification.
		/// </summary>
		public void ClearShootingGalleryEquipment()
		{
			var shootingGalleryEquipmentViewModels = ShootingGalleryEquipmentViewModels.ToArray();
			if (!shootingGalleryEquipmentViewModels.Any())
				return;

			foreach (var shootingGalleryEquipmentViewModel in shootingGalleryEquipmentViewModels)
			{
				ShootingGalleryDevices.Remove(shootingGalleryEquipmentViewModel);
			}

			OnPropertyChanged(x => x.HasDevices);
		}

		/// <summary>
		/// Setting Name also refreshes NameDisplay; the device list is left unchanged.
		/// </summary>
		public void UpdateGroup(IArmoryDeviceGroup armoryDeviceGroup)
		{
			_armoryDeviceGroup = armoryDeviceGroup;
			Name = armoryDeviceGroup.Name;
		}

		/// <summary>
		/// Goes through Add for each item, so duplicates are skipped and notifications are raised
		/// per added device.
		/// </summary>
		public void AddRange(IEnumerable<IShootingGalleryDevice> shootingGalleryDevices)
		{
			shootingGalleryDevices.ForEach(Add);
		}
	}
}
