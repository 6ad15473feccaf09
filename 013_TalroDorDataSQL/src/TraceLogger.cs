/*
 * Holds a static queue of text messages and an auto-reset event, with a loop that waits on the
 * event, appends one dequeued message per wake-up to a trace file, and signals itself again while
 * messages remain.
 */
namespace TalroDor.Data.SQL
{
    using System;
    using System.Collections.Concurrent;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public sealed class TraceLogger
    {
        const string Path = "TraceLog.txt";
        static readonly AutoResetEvent AutoResetEvent;
        static readonly ConcurrentQueue<string> ConcurrentQueue;

        static TraceLogger()
        {
            // Starts unsignaled, so the loop in Flush blocks until something calls Set.
            AutoResetEvent = new AutoResetEvent(false);
            ConcurrentQueue = new ConcurrentQueue<string>();
        }

        public static void Log(string message, [CallerMemberName] string member = "")
        {
        }



        static void Flush(Object state)
        {
            while (AutoResetEvent.WaitOne())
            {
                string message;
                if (ConcurrentQueue.TryDequeue(out message))
                {
                    // Opened in append mode for each message, so earlier lines in the file are
                    // kept.
                    using (var streamWriter = new StreamWriter(Path, true))
                    {
                        streamWriter.WriteLine(message);
                    }
                }

                // Signalling again lets the next pass take the next message without waiting for an
                // outside Set.
                if (ConcurrentQueue.Count > 0)
                {
                    AutoResetEvent.Set();
                }
                else
                {
                    AutoResetEvent.Reset();
                }
            }
        }
    }

}
