/*
 * Copies the seven values of an IShowEvent into a settable object, one for each event of a Show.
 * It keeps no logic and, with no Equals override, compares by reference.
 */
using System;
using TalroDor.Common.Interfaces;

namespace TalroDor.Mobile.Common.Data
{
    public class ShowEvent : IShowEvent
    {
        public ShowEvent()
        {
        }

        public ShowEvent(IShowEvent showEvent)
        {
            this.Id = showEvent.Id;
            this.ShowId = showEvent.ShowId;
            this.EventType = showEvent.EventType;
            this.ParameterValue = showEvent.ParameterValue;
            this.LightingCommand = showEvent.LightingCommand;
            this.SoundFilePath = showEvent.SoundFilePath;
            this.ShouldSoundRepeat = showEvent.ShouldSoundRepeat;
        }

        public Guid Id { get; set; }
        public Guid ShowId { get; set; }
        /// <summary>
        /// EventType is an int copied as is, and no enum maps it in this code.
        /// </summary>
        public int EventType { get; set; }
        public string ParameterValue { get; set; }
        public string LightingCommand { get; set; }
        public string SoundFilePath { get; set; }
        public bool ShouldSoundRepeat { get; set; }
    }
}
