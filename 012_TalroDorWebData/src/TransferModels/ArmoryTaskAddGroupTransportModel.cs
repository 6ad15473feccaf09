/*
 * Describes a request to add an equipment group with an id, colour, name, type and occurrence
 * time.
 */
using System;
using PelbeNo.Common.Enums;

namespace TalroDor.Web.Data.TransferModels
{
    public class ArmoryTaskAddGroupTransportModel
    {
        /// <summary>
        /// Leaves every property at its default so the object can be filled property by property.
        /// </summary>
        public ArmoryTaskAddGroupTransportModel() { }

        public ArmoryTaskAddGroupTransportModel(Guid id, DateTime occuredDateTime, TeamColor color, string name, ArmoryGroupType type)
        {
            Id = id;
            OccuredDateTime = occuredDateTime;
            Color = color;
            Name = name;
            Type = type;
        }

        public Guid Id { get; set; }
        public DateTime OccuredDateTime { get; set; }
        public TeamColor Color { get; set; }
        public string Name { get; set; }
        public ArmoryGroupType Type { get; set; }
    }
}
