namespace TalroDor.Data.SQL.Helpers
{
	using TalroDor.Data.Services;
	using TalroDor.Web.Data.Client;
	using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;

	using System;
	using System.Threading.Tasks;

	using PelbeNo.Common;

	/// <summary>
	/// Base for queued offline changes. Each task carries its type, facility, target Ids and
	/// occurrence time, and converts to and from a stored ArmoryTask.
	/// </summary>
	public abstract class ArmoryDeviceTaskBase
	{
		protected readonly IArmoryService ArmoryService;
		protected readonly IWebApiService WebApiService;

		/// <summary>
		/// Returns true when the task is finished and can leave the queue, including when there is
		/// nothing left to send. Returns false when it should be kept.
		/// </summary>
		public abstract Task<bool> Execute();

		protected ArmoryDeviceTaskBase(ArmoryTaskType taskType, Guid facilityId) : this()
		{
			Id = Guid.NewGuid();
			TaskType = taskType;
			// Marks the time of the local change, in UTC. It is sent to the server with the
			// change.
			OccurredOn = DateTime.UtcNow;
			FacilityId = facilityId;
		}

		/// <summary>
		/// Restores a stored task with its original Id and time, so replaying it does not look like
		/// a new change.
		/// </summary>
		protected ArmoryDeviceTaskBase(ArmoryTask task) : this()
		{
			Id = task.Id;
			TaskType = task.TaskType;
			OccurredOn = task.OccurredOn;
			FacilityId = task.FacilityId;
			BarracksId = task.BarracksId;
			ArmoryDeviceId = task.ArmoryDeviceId;
			InfoBlob = task.InfoBlob;
			IsDiscrepency = task.IsDiscrepency;
		}

		/// <summary>
		/// Both public constructors chain here, so the services are always resolved from the
		/// container before any subclass constructor runs.
		/// </summary>
		private ArmoryDeviceTaskBase()
		{
			WebApiService = Container.GetObject<IWebApiService>();
			ArmoryService = Container.GetObject<IArmoryService>();
		}

		/// <summary>
		/// Maps a stored task to its concrete type. Returns null for a null input and throws for an
		/// unknown type. Each subclass constructor throws if its required Id is missing.
		/// </summary>
		public static ArmoryDeviceTaskBase Create(ArmoryTask armoryTask)
		{
			if (armoryTask == null)
			{
				return null;
			}

			switch (armoryTask.TaskType)
			{
				case ArmoryTaskType.AddLocation:
					return new ArmoryDeviceLocationAddTask(armoryTask);
				case ArmoryTaskType.DeleteLocation:
					return new ArmoryDeviceLocationDeleteTask(armoryTask);
				case ArmoryTaskType.UpdateDevice:
					return new ArmoryDeviceDeviceInfoUpdatedTask(armoryTask);
				case ArmoryTaskType.AddGroup:
					return new ArmoryDeviceGroupAddTask(armoryTask);
				case ArmoryTaskType.UpdateGroup:
					return new ArmoryDeviceGroupUpdateTask(armoryTask);
				case ArmoryTaskType.DeleteGroup:
					return new ArmoryDeviceGroupDeleteTask(armoryTask);
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public Guid? ArmoryDeviceId { get; protected set; }

		public Guid? BarracksId { get; protected set; }

		public Guid FacilityId { get; protected set; }

		public Guid Id { get; protected set; }

		public string InfoBlob { get; protected set; }

		public bool IsDiscrepency { get; protected set; }

		public DateTime OccurredOn { get; set; }

		public ArmoryTask ToArmoryTask()
		{
			return new ArmoryTask
			{
				Id = Id,
				TaskType = TaskType,
				OccurredOn = OccurredOn,
				FacilityId = FacilityId,
				BarracksId = BarracksId,
				ArmoryDeviceId = ArmoryDeviceId,
				InfoBlob = InfoBlob,
				IsDiscrepency = IsDiscrepency
			};
		}

		public ArmoryTaskType TaskType
		{
			get;
			protected set;
		}
	}
}
