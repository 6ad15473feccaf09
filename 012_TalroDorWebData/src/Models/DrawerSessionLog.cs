/*
 * Entity for one drawer session log entry, keyed by a Guid assigned on construction. It records a
 * type, a message and when the entry occurred, and it links to its session through
 * DrawerSessionId.
 */
namespace TalroDor.Web.Data.Models
{
	using System;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;

	using Enums;
	using TalroDor.Web.FrostyApi.Data.Common.Enums;

	public class DrawerSessionLog
	{
		#region Constructors

		public DrawerSessionLog()
		{
			this.Id = Guid.NewGuid();
		}

		#endregion

		#region Public Properties

		[ScaffoldColumn(false)]
		[Key]
		public Guid Id { get; set; }

		/// <summary>
		/// ForeignKey names the DrawerSession navigation property, tying this Id to that session.
		/// </summary>
		[ForeignKey("DrawerSession")]
		public Guid DrawerSessionId { get; set; }

		public virtual DrawerSession DrawerSession { get; set; }

		public DrawerSessionType Type { get; set; }

		public string Message { get; set; }

		public DateTime OccuredOn { get; set; }

		#endregion
	}
}
