/*
 * Raises an event only when it has subscribers, so callers need no null check. The generic
 * overload serves typed event args.
 */
using System;

namespace TalroDor.Desktop.ViewModels.Helpers
{
    public static class EventHandlerExtensions
    {
        public static void SafeInvoke(this EventHandler eventHandler, object sender, EventArgs eventArgs)
        {
            eventHandler?.Invoke(sender, eventArgs);
        }

        public static void SafeInvoke<T>(this EventHandler<T> eventHandler, object sender, T eventArgs) where T : EventArgs
        {
            eventHandler?.Invoke(sender, eventArgs);
        }
    }
}
