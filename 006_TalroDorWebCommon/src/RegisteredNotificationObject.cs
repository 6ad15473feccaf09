/*
 * Registers itself with the ASP.NET hosting environment and emails a start notice when
 * constructed. When the host calls Stop, it emails a stop notice that records whether shutdown is
 * immediate, then unregisters.
 */
using System;
using System.Web.Hosting;

using PelbeNo.Web.Common.Helpers;

namespace TalroDor.Web.Common
{
	public class RegisteredNotificationObject : IRegisteredObject
	{
		private const string StartingSubject = "Barracks App Pool Starting";
		private const string StoppingSubject = "Barracks App Pool Stopping";

		private readonly object _lock = new();

		public RegisteredNotificationObject()
		{
			HostingEnvironment.RegisterObject(this);

			SmtpHelper.InstanceApi.SendGeneralMessage("developers@barracks.example", SmtpHelper.PrefixSubject(StartingSubject), $"{DateTime.UtcNow}");
		}

		public void Stop(bool immediate)
		{
			// The lock makes concurrent Stop calls send their messages one at a time.
			lock (this._lock)
			{
				SmtpHelper.InstanceApi.SendGeneralMessage("developers@barracks.example", SmtpHelper.PrefixSubject(StoppingSubject), $"{DateTime.UtcNow} immediate: {immediate}");
			}

			// Unregistering tells the host this object has finished stopping, so it is not kept
			// waiting for shutdown.
			HostingEnvironment.UnregisterObject(this);
		}
	}
}
