/*
 * Wraps an equipment group and collects equipment models added to it through Add. It exposes the
 * group's name, type display name and team color as an English word. The equipment list is sorted
 * by equipment name again each time it is read.
 */
using System.Collections.Generic;
using System.Linq;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;
using PelbeNo.Common.Extensions;

namespace TalroDor.Web.Data.TransferModels
{
	public class EquipmentGroupModel
	{
		private readonly EquipmentGroup _equipmentGroup;
		private readonly List<EquipmentModel> _equipmentModels; 

		public EquipmentGroupModel(EquipmentGroup equipmentGroup)
		{
			_equipmentGroup = equipmentGroup;
			_equipmentModels = new List<EquipmentModel>();
		}

		public string DisplayType => _equipmentGroup.Type.ToDisplayName();

		public string EquipmentGroupToColor
		{
			get
			{
				// Each listed TeamColor maps to its own name. Any other value falls back to
				// "Black".
				switch (_equipmentGroup.TeamColor)
				{
					case TeamColor.Blue:
						return "Blue";
					case TeamColor.Green:
						return "Green";
					case TeamColor.Red:
						return "Red";
					case TeamColor.Yellow:
						return "Yellow";
					case TeamColor.Purple:
						return "Purple";
					case TeamColor.Orange:
						return "Orange";
					case TeamColor.Gray:
						return "Gray";
					case TeamColor.White:
						return "White";
					default:
						return "Black";
				}
			}
		}
		public IEnumerable<EquipmentModel> EquipmentModels => _equipmentModels.OrderBy(x => x.Equipment.Name);
		public string Name => _equipmentGroup.Name;
		public void Add(EquipmentModel equipmentModel)
		{
			_equipmentModels.Add(equipmentModel);
		}
	}
}
