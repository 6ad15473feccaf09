/*
 * Describes one step of a Show: an event type plus an optional lighting command, a parameter value
 * and a sound file that may repeat.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace TalroDor.Web.Data.Models
{
    public class ShowEvent
    {
        /// <summary>
        /// Every other constructor chains here, so each ShowEvent gets a fresh Guid key.
        /// </summary>
        public ShowEvent()
        {
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Only derived types can call this form. It sets just the type and leaves the text fields
        /// null.
        /// </summary>
        protected ShowEvent(ShowEventType type) : this()
        {
            EventType = type;
        }

        /// <summary>
        /// Sets every descriptive field. ShowId is left as Guid.Empty until the event is linked to
        /// a show.
        /// </summary>
        public ShowEvent(ShowEventType type, string lightingCommand, string parameterValue, string soundFilePath, bool shouldSoundRepeat) : this()
        {
            EventType = type;
            LightingCommand = lightingCommand;
            ParameterValue = parameterValue;
            SoundFilePath = soundFilePath;
            ShouldSoundRepeat = shouldSoundRepeat;
        }

        #region Data Class Properties
        /// <summary>
        /// Gets or sets the unique id of the data class instance.
        /// </summary>
        /// <value>The unique identifier and primary key of the data instance.</value>
        [Key]
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// Foreign key to the owning Show, paired with the Show navigation property.
        /// </summary>
        [ForeignKey("Show")]
        public Guid ShowId
        {
            get;
            set;
        }
        public virtual Show Show
        {
            get;
            set;
        }

        public ShowEventType EventType
        {
            get;
            set;
        }

        public string ParameterValue
        {
            get;
            set;
        }

        public string LightingCommand
        {
            get;
            set;
        }

        public string SoundFilePath
        {
            get;
            set;
        }

        public bool ShouldSoundRepeat
        {
            get;
            set;
        }
        #endregion
    }
}
