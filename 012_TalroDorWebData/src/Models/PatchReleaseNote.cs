/*
 * One note of a PatchRelease, with an integer Order and a Severity; as with PatchRelease, Id is
 * not assigned automatically and must be set by the creator.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.Models
{
    public class PatchReleaseNote
    {
        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        [ForeignKey("PatchRelease")]
        public Guid PatchReleaseId { get; set; }
        public virtual PatchRelease PatchRelease { get; set; }

        public string Note { get; set; }

        public int Order { get; set; }

        public Severity Severity { get; set; }
    }
}
