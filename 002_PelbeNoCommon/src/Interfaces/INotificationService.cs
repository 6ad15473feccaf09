/*
 * Posts messages with an action; only Error and Success let the action default to null.
 */
using System;

namespace PelbeNo.Common.Interfaces
{
    public interface INotificationService
    {
        void Add(string message, Action openAction);
        void Error(string message, Action openAction = null);
        void Success(string message, Action openAction = null);
    }
}
