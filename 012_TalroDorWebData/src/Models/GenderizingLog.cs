/*
 * Records a run time: each new log gets a fresh Guid key, and its LastRunDateTime is set to the
 * current UTC time when it is constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace TalroDor.Web.Data.Models
{
    public class GenderizingLog
    {
        public GenderizingLog()
        {
            Id = Guid.NewGuid();
            LastRunDateTime = System.DateTime.UtcNow;
        }

        [Key]
        [ScaffoldColumn(false)]
        public Guid Id { get; set; }

        public DateTime LastRunDateTime { get; set; }
    }
}
