/*
 * Three independent flags, all false by default, set through an object initializer.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
	public class MobileMatchPlayVideoEventArgs : EventArgs
	{
		public bool PlayVideo { get; set; }
		public bool Toggle { get; set; }
		public bool Echo { get; set; }
	}
}
