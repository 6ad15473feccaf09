/*
 * Flattens a patch release entity into a transport shape, including its release notes.
 */
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class PatchReleaseTransportModel
    {
        public PatchReleaseTransportModel()
        {

        }

        public PatchReleaseTransportModel(PatchRelease patchRelease)
        {
            Id = patchRelease.Id;
            DeviceType = patchRelease.DeviceType;
            Version = patchRelease.Version;
            ReleaseDate = patchRelease.ReleaseDate;

            // When the entity has no loaded notes, PatchReleaseNotes stays null rather than
            // becoming an empty list. Otherwise notes are sorted by their Order value, so notes
            // ordered 3, 1, 2 come out 1, 2, 3.
            if (patchRelease.PatchReleaseNotes != null)
            {
                PatchReleaseNotes = patchRelease.PatchReleaseNotes.OrderBy(x => x.Order).Select(x => new PatchReleaseNoteTransportModel(x)).ToList();
            }
        }

        public Guid Id { get; set; }
        public DeviceType DeviceType { get; set; }
        public string Version { get; set; }
        public DateTime ReleaseDate { get; set; }
        public List<PatchReleaseNoteTransportModel> PatchReleaseNotes { get; set; }

    }
}
