/*
 * Holds a show as a concrete copy of any IShow, rebuilding its events and facility fields as
 * ShowEvent and ShowFacilityField objects. ShowCardShow builds one of these for the show it links.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Mobile.Common.Data
{
    public class Show : IShow
    {
        public Show()
        {
        }

        public Show(IShow show)
        {
            this.Id = show.Id;
            this.FacilityId = show.FacilityId;
            // GameModeType has no setter, so only this constructor gives it a value. After the
            // parameterless constructor it keeps its default.
            this.GameModeType = show.GameModeType;
            this.EnableAllGameModes = show.EnableAllGameModes;
            this.Name = show.Name;
            this.Events = show.Events.Select(x => new ShowEvent(x)).ToList();
            this.ShowFacilityFields = show.ShowFacilityFields.Select(x => new ShowFacilityField(x)).ToList();
        }

        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public GameModeType GameModeType { get; }
        public bool EnableAllGameModes { get; set; }
        public string Name { get; set; }
        public ICollection<ShowEvent> Events { get; set; }
        public ICollection<ShowFacilityField> ShowFacilityFields { get; set; }

        /// <summary>
        /// LastUpdated and IsDeleted are not taken from the source, so a copy keeps their defaults.
        /// </summary>
        public DateTime LastUpdated { get; set; }

        public bool IsDeleted { get; set; }

        ICollection<IShowEvent> IShow.Events => Events.Select(x => (IShowEvent)x).ToList();
        ICollection<IShowFacilityField> IShow.ShowFacilityFields => ShowFacilityFields.Select(x => (IShowFacilityField)x).ToList();
    }
}
