using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using TalroDor.Common.Interfaces;

namespace TalroDor.Data
{
    /// <summary>
    /// One event of a show (table dbo.ShowEvents): what it reacts to and the light and sound it plays.
    /// </summary>
    public class ShowEvent : IShowEvent
    {
        public ShowEvent()
        {
            Id = Guid.NewGuid();
        }

        public ShowEvent(ShowEventType type, string lightingCommand, string parameterValue, string soundFilePath, bool shouldSoundRepeat) : this()
        {
            EventType = type;
            LightingCommand = lightingCommand;
            ParameterValue = parameterValue;
            SoundFilePath = soundFilePath;
            ShouldSoundRepeat = shouldSoundRepeat;
        }

        [Key]
        public Guid Id { get; set; }

        [ForeignKey(nameof(Show))]
        public Guid ShowId { get; set; }
        public virtual Show Show { get; set; }

        public ShowEventType EventType { get; set; }
        public string ParameterValue { get; set; }
        public string LightingCommand { get; set; }
        public string SoundFilePath { get; set; }
        public bool ShouldSoundRepeat { get; set; }

        // Set only on the event-type configurations the show editor lists; not stored.
        [NotMapped]
        public int SortOrder { get; set; }
        [NotMapped]
        public string DisplayPrefix { get; set; }
        [NotMapped]
        public string DisplaySuffix { get; set; }

        int IShowEvent.EventType => (int)EventType;
    }
}
