// Stand-in for the Silverlight runtime: one dispatcher thread with its own clock. Queued work
// runs in order; timers and storyboards fire when the host lets the clock run. Work posted
// from other threads (a download's events) is run by the dispatcher; while such work is
// outstanding the clock runs no faster than real time.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace System.Windows.Threading
{
    public sealed class DispatcherOperation { }

    public sealed class Dispatcher
    {
        private sealed class Timer { public TimeSpan Due; public long Order; public Action Work; }

        private readonly Queue<Action> queue = new Queue<Action>();
        private readonly List<Timer> timers = new List<Timer>();
        private readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        private readonly AutoResetEvent postedSignal = new AutoResetEvent(false);
        private readonly Thread thread = Thread.CurrentThread;
        private long order;
        internal int PendingOperations;

        internal Dispatcher()
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
        }

        /// <summary>Time on the dispatcher's clock.</summary>
        internal TimeSpan Now { get; private set; }

        public bool CheckAccess() => Thread.CurrentThread == thread;

        public DispatcherOperation BeginInvoke(Action a)
        {
            if (CheckAccess()) queue.Enqueue(a);
            else { posted.Enqueue(a); postedSignal.Set(); }
            return new DispatcherOperation();
        }

        internal object Schedule(TimeSpan delay, Action work)
        {
            var timer = new Timer { Due = Now + delay, Order = order++, Work = work };
            timers.Add(timer);
            return timer;
        }

        internal void Cancel(object timer) => timers.Remove((Timer)timer);

        /// <summary>Runs queued work, then lets the clock run for the given time.</summary>
        internal void Run(TimeSpan span)
        {
            TimeSpan end = Now + span;
            while (true)
            {
                while (posted.TryDequeue(out Action p)) queue.Enqueue(p);
                if (queue.Count > 0) { Execute(queue.Dequeue()); continue; }
                Timer next = null;
                foreach (Timer t in timers) if (next == null || t.Due < next.Due || (t.Due == next.Due && t.Order < next.Order)) next = t;
                TimeSpan target = next != null && next.Due < end ? next.Due : end;
                if (PendingOperations > 0 && target > Now)
                {
                    var watch = Stopwatch.StartNew();
                    postedSignal.WaitOne(target - Now);
                    Now += watch.Elapsed < target - Now ? watch.Elapsed : target - Now;
                    continue;
                }
                if (next == null || next.Due > end) { Now = end; return; }
                // With no operation pending, the clock jumps straight to the next due time, so a
                // wait of 3000 ms costs no real time. Silverlight's DispatcherTimer instead ticks
                // only after its interval has passed in real time.
                if (next.Due > Now) Now = next.Due;
                timers.Remove(next);
                Execute(next.Work);
            }
        }

        /// <summary>Runs one piece of work; an exception goes to Application.UnhandledException.</summary>
        internal void Execute(Action work)
        {
            try
            {
                work();
            }
            catch (Exception ex)
            {
                if (!Application.ReportUnhandled(ex)) throw;
            }
            FrameworkElement.RaiseLayoutUpdated();
        }
    }

    internal sealed class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher dispatcher;
        public DispatcherSynchronizationContext(Dispatcher dispatcher) { this.dispatcher = dispatcher; }
        public override void Post(SendOrPostCallback d, object state) => dispatcher.BeginInvoke(() => d(state));
        public override void Send(SendOrPostCallback d, object state) => d(state);
        public override void OperationStarted() => Interlocked.Increment(ref dispatcher.PendingOperations);
        public override void OperationCompleted() => Interlocked.Decrement(ref dispatcher.PendingOperations);
        public override SynchronizationContext CreateCopy() => this;
    }

    public class DispatcherTimer
    {
        private object scheduled;

        public TimeSpan Interval { get; set; }
        public bool IsEnabled => scheduled != null;
        public event EventHandler Tick;

        private static Dispatcher Dispatcher => Deployment.Current.Dispatcher;

        public void Start()
        {
            Stop();
            Arm();
        }

        public void Stop()
        {
            if (scheduled != null) Dispatcher.Cancel(scheduled);
            scheduled = null;
        }

        private void Arm()
        {
            object me = null;
            me = scheduled = Dispatcher.Schedule(Interval, () =>
            {
                Tick?.Invoke(this, EventArgs.Empty);
                if (scheduled == me) Arm();
            });
        }
    }
}
