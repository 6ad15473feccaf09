/*
 * Payload carrying the point-of-sale employee who logged in, read-only after construction.
 */
using System;

namespace TalroDor.Desktop.ViewModels.EventArguments
{
    public class PointOfSalesLoginEventArgs : EventArgs
    {
        public PointOfSalesLoginEventArgs(PointOfSalesEmployeeViewModel user)
        {
            User = user;
        }

        public PointOfSalesEmployeeViewModel User { get; }
    }
}
