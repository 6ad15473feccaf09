/*
 * Gives a message a settable time at which it was inserted.
 */
using System;

namespace TalroDor.Windows.ViewModels.Interfaces
{
    public interface INotificationMessage
    {
        DateTime InsertedOn { get; set; }
    }
}
