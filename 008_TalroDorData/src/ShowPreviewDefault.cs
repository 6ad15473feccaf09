using System;
using System.ComponentModel.DataAnnotations;

namespace TalroDor.Data
{
    /// <summary>
    /// Sample value of one lighting command placeholder, used to preview commands (table
    /// dbo.ShowPreviewDefaults); looked up by Name.
    /// </summary>
    public class ShowPreviewDefault
    {
        public ShowPreviewDefault()
        {
            Id = Guid.NewGuid();
        }

        [Key]
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Value { get; set; }
        public string MosaicVariableType { get; set; }
    }
}
