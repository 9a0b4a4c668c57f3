// Stand-in for the phone's main thread (Android's main looper): one thread runs the app's main-thread work,
// and the device knows when the app is idle, so that a scripted run gives the same screens every time.
using System;
using System.Collections.Generic;
using System.Diagnostics.Tracing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Phone
{
    internal sealed class MainLoop : SynchronizationContext, IDisposable
    {
        readonly object gate = new object();
        readonly Queue<Action> queue = new Queue<Action>();
        readonly HashSet<int> tasks = new HashSet<int>();   // thread-pool tasks the app started (Task.Run...)
        readonly HashSet<int> delays = new HashSet<int>();  // Task.Delay the app awaits
        readonly Thread thread;
        readonly TaskWatch watch;
        int pending;                                         // posted and not finished
        Exception crash;
        bool stopped;

        public MainLoop()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
            watch = new TaskWatch(this);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate)
            {
                queue.Enqueue(() => d(state));
                pending++;
                Monitor.PulseAll(gate);
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        void Run()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action work;
                lock (gate)
                {
                    while (queue.Count == 0 && !stopped)
                        Monitor.Wait(gate);
                    if (stopped)
                        return;
                    work = queue.Dequeue();
                }
                try
                {
                    work();
                }
                catch (Exception e)
                {
                    lock (gate)
                        crash = crash ?? e;
                }
                finally
                {
                    lock (gate)
                    {
                        pending--;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        // Runs on the main thread and waits until the app is idle: nothing queued for the main thread,
        // no task it started still running (and, unless told otherwise, no delay it awaits still counting).
        public T Run<T>(Func<T> work, bool waitForDelays = false)
        {
            T result = default;
            Post(_ => result = work(), null);
            WaitIdle(waitForDelays);
            return result;
        }

        public void WaitIdle(bool waitForDelays)
        {
            lock (gate)
            {
                while (pending > 0 || tasks.Count > 0 || waitForDelays && delays.Count > 0)
                    Monitor.Wait(gate);
                if (crash != null)
                {
                    var e = crash;
                    crash = null;
                    throw new InvalidOperationException("the app crashed: " + e.Message, e);
                }
            }
        }

        // Whether the work being started belongs to the app: started on the main thread or by one of its tasks.
        bool OwnedBy(int startingTask) => Thread.CurrentThread == thread || tasks.Contains(startingTask);

        void Started(HashSet<int> set, int id, int startingTask)
        {
            lock (gate)
                if (OwnedBy(startingTask))
                    set.Add(id);
        }

        void Ended(HashSet<int> set, int id)
        {
            lock (gate)
                if (set.Remove(id))
                    Monitor.PulseAll(gate);
        }

        public void Dispose()
        {
            watch.Dispose();
            // after the phone is off, work for the main thread runs at once again
            if (Xamarin.Forms.Device.MainThread == this)
                Xamarin.Forms.Device.MainThread = null;
            lock (gate)
            {
                stopped = true;
                Monitor.PulseAll(gate);
            }
        }

        // Follows the tasks of the process through the runtime's own task events.
        sealed class TaskWatch : EventListener
        {
            const int TaskScheduled = 7, TaskCompleted = 9, OperationBegin = 14, OperationEnd = 15;
            readonly MainLoop loop;

            public TaskWatch(MainLoop loop)
            {
                this.loop = loop;
                foreach (var source in EventSource.GetSources().Where(s => s.Name == "System.Threading.Tasks.TplEventSource"))
                    Enable(source);
            }

            protected override void OnEventSourceCreated(EventSource source)
            {
                if (source.Name == "System.Threading.Tasks.TplEventSource" && loop != null)
                    Enable(source);
            }

            // keywords: TaskTransfer, Tasks, AsyncCausalityOperation, TaskStops
            void Enable(EventSource source) => EnableEvents(source, EventLevel.Informational, (EventKeywords)(0x1 | 0x2 | 0x8 | 0x40));

            protected override void OnEventWritten(EventWrittenEventArgs e)
            {
                int Arg(string name) => (int)e.Payload[e.PayloadNames.IndexOf(name)];
                switch (e.EventId)
                {
                    case TaskScheduled:
                        loop.Started(loop.tasks, Arg("TaskID"), Arg("OriginatingTaskID"));
                        break;
                    case TaskCompleted:
                        loop.Ended(loop.tasks, Arg("TaskID"));
                        break;
                    case OperationBegin when (string)e.Payload[e.PayloadNames.IndexOf("OperationName")] == "Task.Delay":
                        loop.Started(loop.delays, Arg("TaskID"), Task.CurrentId ?? 0);
                        break;
                    case OperationEnd:
                        loop.Ended(loop.delays, Arg("TaskID"));
                        break;
                }
            }
        }
    }
}
