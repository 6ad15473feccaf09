/*
 * Records the dispatcher of the thread that first uses this class, because the static constructor
 * runs then. Delegates run on that thread directly when already there and are queued otherwise,
 * with a Task returned either way. Initialize is empty, so calling it only fixes which thread that
 * is.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using PelbeNo.Common.Extensions;

namespace PelbeNo.Common.Utility
{
    public static class UiThread
    {
        public static readonly Dispatcher Dispatcher;
        public static readonly Task CompletedTask;

        static UiThread()
        {
            CompletedTask = Task.FromResult(false);
            Dispatcher = Dispatcher.CurrentDispatcher;
        }

        public static void Initialize()
        { }

        public static Task Invoke(Action action)
        {
            if (Dispatcher.CheckAccess())
            {
                action();
                return CompletedTask;
            }

            return Dispatcher.BeginInvoke(action).Task;
        }

        public static Task InvokeAsync(Func<Task> asyncAction)
        {
            if (Dispatcher.CheckAccess())
            {
                return asyncAction();
            }

            // Unwrap makes the result finish when the delegate's task does, not when it starts.
            return Dispatcher.InvokeAsync(asyncAction).Task.Unwrap();
        }

        public static Task<T> InvokeWithResult<T>(Func<T> action)
        {
            if (Dispatcher.CheckAccess())
            {
                return Task.FromResult(action());
            }

            return Dispatcher.InvokeAsync(action).Task;
        }

    }
}
