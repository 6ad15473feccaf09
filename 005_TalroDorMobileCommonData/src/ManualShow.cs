/*
 * Keeps only the id and name of an IShow in a settable object, either empty or copied from the
 * source.
 */
using TalroDor.Common.Interfaces;
using System;

namespace TalroDor.Mobile.Common.Data
{
    public class ManualShow
    {
        public ManualShow() { }
        public ManualShow(IShow show)
        {
            Id = show.Id;
            Name = show.Name;
        }
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
