/*
 * Entity describing a coupon template keyed by a Guid, with a coupon type, an amount and an expire
 * value. The parameterless constructor assigns a new Guid, a Fixed type and zero for amount and
 * expire. The other constructor takes every value from the caller.
 */
namespace TalroDor.Web.Data.Models
{
	using System;
	using System.ComponentModel.DataAnnotations;

	using Enums;
	using TalroDor.Web.FrostyApi.Data.Common.Enums;

	public class CouponTemplate
	{
		#region Constructors and Destructors

		public CouponTemplate(Guid id, CouponType couponType, int amount, int expire)
		{
			this.Id = id;
			this.CouponType = couponType;
			this.Amount = amount;
			this.Expire = expire;
		}

		public CouponTemplate()
		{
			this.Id = Guid.NewGuid();
			this.CouponType = CouponType.Fixed;
			this.Amount = 0;
			this.Expire = 0;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Primary key, hidden from scaffolded views.
		/// </summary>
		[ScaffoldColumn(false)]
		[Key]
		public Guid Id { get; set; }

		public CouponType CouponType { get; set; }

		public int Amount { get; set; }

		public int Expire { get; set; }

		#endregion
	}
}
