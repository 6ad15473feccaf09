/*
 * Entity for a drawer session keyed by a Guid assigned on construction. It holds start time,
 * starting cash, a MAC address and its log entries. EndDateTime is nullable, so a session can be
 * stored without an end time.
 */
namespace TalroDor.Web.Data.Models
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;

	public class DrawerSession
	{
		#region Constructors

		public DrawerSession()
		{
			this.Id = Guid.NewGuid();
		}

		#endregion

		#region Public Properties

		[Key]
		[ScaffoldColumn(false)]
		public Guid Id { get; set; }

		/// <summary>
		/// Virtual navigation collection. The constructor does not set it, so it stays null until
		/// assigned.
		/// </summary>
		public virtual ICollection<DrawerSessionLog> DrawerSessionLogs { get; set; }

		public DateTime StartDateTime { get; set; }

		public DateTime? EndDateTime { get; set; }

		public decimal StartingCash { get; set; }

		public string MacAddress { get; set; }

		#endregion
	}
}
