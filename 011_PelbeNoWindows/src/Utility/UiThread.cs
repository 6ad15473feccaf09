/*
 * Captures the dispatcher of the thread that first touches this class and runs work on that
 * thread. Work runs inline when the caller is already on that thread and is queued otherwise, and
 * a Task is returned either way.
 */
namespace PelbeNo.Windows.Utility
{
	using System;
	using System.Threading.Tasks;
	using System.Windows.Threading;

	public static class UiThread
	{
		public static readonly Dispatcher Dispatcher;
		public static readonly Task CompletedTask;

		static UiThread()
		{
			CompletedTask = Task.FromResult(true);
			Dispatcher = Dispatcher.CurrentDispatcher;
		}

		public static void Initialize() { }      // for static constructor to run

		public static Task Invoke(Action action)
		{
			if (Dispatcher.CheckAccess())
			{
				// Run inline, the action's exceptions reach the caller directly instead of
				// faulting the returned task.
				action();           // already on UI thread
				return CompletedTask;
			}

			return Dispatcher.BeginInvoke(action).Task;
		}

		public static Task InvokeAsync(Func<Task> asyncAction)
		{
			if (Dispatcher.CheckAccess())
				return asyncAction();           // already on UI thread

			// Unwrap makes the returned task finish when the inner task finishes, not merely when
			// the delegate returns it.
			return Dispatcher.InvokeAsync(asyncAction).Task.Unwrap();
		}

		public static Task<T> InvokeWithResult<T>(Func<T> action)
		{
			if (Dispatcher.CheckAccess())
				return Task.FromResult(action()); // already on UI thread

			return Dispatcher.InvokeAsync(action).Task;
		}
	}
}
