/*
 * Holds the equipment in a match and maps a shooter id back to its equipment by asking each item
 * whether it Contains that id. The first match wins, and the result is null when none matches.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PelbeNo.Common.Extensions;

namespace TalroDor.Windows.ViewModels
{
	public class ShootingGalleryMatchEquipmentViewModel
	{
		public ShootingGalleryMatchEquipmentViewModel(
			IEnumerable<ShootingGalleryEquipmentViewModel> shootingGalleryEquipmentViewModels)
		{
			ShootingGalleryEquipmentViewModels = new ObservableCollection<ShootingGalleryEquipmentViewModel>(shootingGalleryEquipmentViewModels);
		}

		public ObservableCollection<ShootingGalleryEquipmentViewModel> ShootingGalleryEquipmentViewModels { get; private set; }

		/// <summary>
		/// Linear scan in collection order, so if two items contain the id, the earlier one is
		/// returned.
		/// </summary>
		public ShootingGalleryEquipmentViewModel Find(uint shotById)
		{
			var shootingGalleryEquipmentViewModel =
				ShootingGalleryEquipmentViewModels.FirstOrDefault(x => x.Contains(shotById));

			return shootingGalleryEquipmentViewModel;
		}
	}
}
