/*
 * A message carrying a settable DateTime for when it was inserted.
 */
using System;

namespace TalroDor.Desktop.ViewModels.Interfaces
{
    public interface INotificationMessage
    {
        DateTime InsertedOn { get; set; }
    }
}
