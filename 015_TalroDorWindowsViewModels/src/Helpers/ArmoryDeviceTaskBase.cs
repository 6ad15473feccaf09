/*
 * Base for queued armory tasks, which carry ids, a time and an optional InfoBlob for the web API.
 * A new task gets a fresh id, the current UTC time and its facility. A rebuilt task copies every
 * stored field from an IArmoryTask. Both paths run the private constructor, which resolves
 * IWebApiService and IArmoryService from the container, so the container must be set up before any
 * task is built. Create picks the subclass from TaskType. Execute returns whether the task is
 * finished.
 */
namespace TalroDor.Windows.ViewModels.Helpers
{
    using System;
    using TalroDor.Data.Services;
    using System.Threading.Tasks;

    using TalroDor.Web.Data.Client;
    using TalroDor.Web.Data.Enums;
    using TalroDor.Windows.ViewModels.Interfaces;

    using PelbeNo.Common;

    public abstract class ArmoryDeviceTaskBase : IArmoryTask
    {
        #region Fields

        protected readonly IArmoryService ArmoryService;
        protected readonly IWebApiService WebApiService;

        #endregion Fields

        #region Constructors

        protected ArmoryDeviceTaskBase(ArmoryTaskType taskType, Guid facilityId)
            : this()
        {
            Id = Guid.NewGuid();
            TaskType = taskType;
            // UTC time is stored so that times recorded in different places can be compared
            // directly.
            OccurredOn = DateTime.UtcNow;
            FacilityId = facilityId;
        }

        /// <summary>
        /// All eight stored fields are copied here before the subclass constructor runs. This lets
        /// subclasses check BarracksId or ArmoryDeviceId, or read InfoBlob, straight away.
        /// </summary>
        protected ArmoryDeviceTaskBase(IArmoryTask task)
            : this()
        {
            this.Id = task.Id;
            this.TaskType = task.TaskType;
            this.OccurredOn = task.OccurredOn;
            this.FacilityId = task.FacilityId;
            this.BarracksId = task.BarracksId;
            this.ArmoryDeviceId = task.ArmoryDeviceId;
            this.InfoBlob = task.InfoBlob;
            this.IsDiscrepency = task.IsDiscrepency;
        }

        /// <summary>
        /// Both public constructor paths chain here, so every task has its services before any
        /// subclass code runs.
        /// </summary>
        private ArmoryDeviceTaskBase()
        {
            WebApiService = Container.GetObject<IWebApiService>();
            ArmoryService = Container.GetObject<IArmoryService>();
        }

        #endregion Constructors

        #region Properties

        public Guid? ArmoryDeviceId
        {
            get;
            protected set;
        }

        public Guid? BarracksId
        {
            get;
            protected set;
        }

        public Guid FacilityId
        {
            get;
            protected set;
        }

        public Guid Id
        {
            get;
            protected set;
        }

        public String InfoBlob
        {
            get;
            protected set;
        }

        public Boolean IsDiscrepency
        {
            get;
            protected set;
        }

        /// <summary>
        /// This is the only property with a public setter, so code outside the task hierarchy can
        /// change the time.
        /// </summary>
        public DateTime OccurredOn
        {
            get;
            set;
        }

        public ArmoryTaskType TaskType
        {
            get;
            protected set;
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Returns null for a null task and throws ArgumentOutOfRangeException for any type not
        /// listed. The chosen subclass constructor may also throw InvalidOperationException when
        /// the stored task lacks the ids that subclass needs.
        /// </summary>
        public static ArmoryDeviceTaskBase Create(IArmoryTask armoryTask)
        {
            if (armoryTask == null)
            {
                return null;
            }

            switch (armoryTask.TaskType)
            {
                case ArmoryTaskType.ArmoryDeviceLocationAdd:
                    return new ArmoryDeviceLocationAddTask(armoryTask);
                case ArmoryTaskType.ArmoryDeviceLocationDelete:
                    return new ArmoryDeviceLocationDeleteTask(armoryTask);
                case ArmoryTaskType.ArmoryDeviceLastSeenUpdateWithLocationDeviceInfoAndAlarms:
                    return new ArmoryDeviceDeviceInfoUpdatedTask(armoryTask);
                case ArmoryTaskType.ArmoryDeviceGroupAdd:
                    return new ArmoryDeviceGroupAddTask(armoryTask);
                case ArmoryTaskType.ArmoryDeviceGroupUpdate:
                    return new ArmoryDeviceGroupUpdateTask(armoryTask);
                case ArmoryTaskType.ArmoryDeviceGroupDelete:
                    return new ArmoryDeviceGroupDeleteTask(armoryTask);
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// True means the task is finished, including cases skipped because local data was missing.
        /// False means the server reported failure.
        /// </summary>
        public abstract Task<bool> Execute();

        #endregion Methods
    }
}
