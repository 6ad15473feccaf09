/*
 * Copies the four fields of a stored patch note into a plain object with public setters; the
 * parameterless constructor leaves them at their defaults, so the object can be created empty and
 * filled in later.
 */
using System;
using TalroDor.Web.Data.Models;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    /// <summary>
    /// Copy of one patch note line for the wire.
    /// </summary>
    public class PatchReleaseNoteTransportModel
    {
        public PatchReleaseNoteTransportModel()
        {
        }

        /// <summary>
        /// A null note throws a NullReferenceException on the first read.
        /// </summary>
        public PatchReleaseNoteTransportModel(PatchReleaseNote patchReleaseNote)
        {
            Id = patchReleaseNote.Id;
            Note = patchReleaseNote.Note;
            Order = patchReleaseNote.Order;
            Severity = patchReleaseNote.Severity;
        }

        public Guid Id { get; set; }
        public string Note { get; set; }
        public int Order { get; set; }
        public Severity Severity { get; set; }
    }
}
