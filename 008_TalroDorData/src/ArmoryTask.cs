/*
 * Records one armory task of a given type at a point in time, tied to a facility and optionally to
 * a barracks and a device, with free-form InfoBlob text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

namespace TalroDor.Data
{
	public class ArmoryTask
	{
		public ArmoryTask()
		{
			Id = Guid.NewGuid();
		}

		#region Public Properties

		[Key]
		public Guid Id { get; set; }
		public ArmoryTaskType TaskType { get; set; }
		public DateTime OccurredOn { get; set; }
		public Guid FacilityId { get; set; }
		public Guid? BarracksId { get; set; }
		public Guid? ArmoryDeviceId { get; set; }
		public string InfoBlob { get; set; }
		public bool IsDiscrepency { get; set; }
		/// <summary>
		/// Copies Id as well, so this object takes the source's identity; IsDiscrepency is not
		/// copied and keeps its current value.
		/// </summary>
		public void CopyFrom(ArmoryTask task)
		{
			ArmoryDeviceId = task.ArmoryDeviceId;
			BarracksId = task.BarracksId;
			FacilityId = task.FacilityId;
			Id = task.Id;
			InfoBlob = task.InfoBlob;
			OccurredOn = task.OccurredOn;
			TaskType = task.TaskType;
		}
		#endregion
	}
}
