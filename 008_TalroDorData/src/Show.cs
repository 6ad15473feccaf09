/*
 * Entity for a show, keyed by a Guid made at construction, holding its events and its field links.
 * Through IShow it hands out new lists of those same objects cast to the interface types.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using TalroDor.Common.Interfaces;
using PelbeNo.Common.Enums;

namespace TalroDor.Data
{
    /// <summary>
    /// Local copy of a facility show (table dbo.Shows), with its events and the fields it may run on.
    /// </summary>
    public class Show : IShow
    {
        public Show()
        {
            Id = Guid.NewGuid();
            // Both collections start empty, so the interface views of a new show return empty
            // lists rather than throwing on a null source.
            Events = new List<ShowEvent>();
            ShowFacilityFields = new List<ShowFacilityField>();
        }

        [Key]
        public Guid Id { get; set; }
        public Guid FacilityId { get; set; }
        public GameModeType GameModeType { get; set; }
        public bool EnableAllGameModes { get; set; }
        public string Name { get; set; }
        public DateTime LastUpdated { get; set; }
        public bool IsDeleted { get; set; }

        public virtual ICollection<ShowEvent> Events { get; set; }
        public virtual ICollection<ShowFacilityField> ShowFacilityFields { get; set; }

        ICollection<IShowEvent> IShow.Events => Events.Select(x => (IShowEvent)x).ToList();
        ICollection<IShowFacilityField> IShow.ShowFacilityFields => ShowFacilityFields.Select(x => (IShowFacilityField)x).ToList();
    }
}
