/*
 * Describes a release for one DeviceType with a version string, a release date and its notes; no
 * constructor assigns Id, so whoever creates a release must set it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PatchRelease
    {
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public DeviceType DeviceType { get; set; }

        public string Version { get; set; }

        public DateTime ReleaseDate { get; set; }

        public virtual ICollection<PatchReleaseNote> PatchReleaseNotes { get; set; }
    }
}
