/*
 * Stand-in for the phone's main (UI) thread: a single-threaded SynchronizationContext whose queue
 * is pumped by Run until the app is idle, with the timers and the animation ticker that post onto it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.Runtime.ExceptionServices;
using System.Threading;
using Xamarin.Forms.Internals;

namespace PhonePlatform
{
    sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue = new();
        readonly List<Timer> timers = new();
        int operations, unfiredTimers;

        public MainLoop()
        {
            WebCalls.Watch();
            Ticker = new PhoneTicker(this);
            ThreadId = Environment.CurrentManagedThreadId;
        }

        public PhoneTicker Ticker { get; }
        public int ThreadId { get; private set; }

        // Async void methods count themselves here; while one is awaiting, the app is not idle, unless
        // it awaits the user's answer to an action sheet.
        // Web calls are read before the queue: a reply is posted before it stops counting.
        bool Idle => WebCalls.Running == 0 && queue.Count == 0 && !Ticker.Running && unfiredTimers == 0
            && (operations == 0 || Phone.PendingSheet != null);

        public override void Post(SendOrPostCallback callback, object state)
        {
            queue.Add((callback, state));
            WebCalls.Posted();
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);

        public void Run(Action action, TimeSpan timeout)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            ThreadId = Environment.CurrentManagedThreadId;
            ExceptionDispatchInfo error = null;
            var watch = Stopwatch.StartNew();
            Post(_ => action(), null);
            try
            {
                while (!Idle)
                {
                    if (watch.Elapsed > timeout)
                    {
                        error?.Throw();
                        throw new TimeoutException($"The app was not idle after {timeout.TotalSeconds} s.");
                    }
                    if (!queue.TryTake(out var work, 10))
                        continue;
                    try
                    {
                        work.Callback(work.State);
                        Phone.Refresh();
                    }
                    catch (Exception e)
                    {
                        // Also what an async void handler throws: it reaches us as a posted callback.
                        error = error ?? ExceptionDispatchInfo.Capture(e);
                    }
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
            error?.Throw();
        }

        // Until its first tick a timer keeps the app busy; after that it only runs while it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Interlocked.Increment(ref unfiredTimers);
            bool fired = false, stopped = false;
            Timer timer = null;
            timer = new Timer(_ => Post(__ =>
            {
                if (stopped)
                    return;
                stopped = true; // and stays so if the callback throws
                try
                {
                    stopped = !callback();
                }
                finally
                {
                    if (!fired && (fired = true))
                        Interlocked.Decrement(ref unfiredTimers);
                    if (stopped)
                    {
                        lock (timers)
                            timers.Remove(timer);
                        timer.Dispose();
                    }
                }
            }, null), null, interval, interval);
            lock (timers)
                timers.Add(timer);
        }
    }

    // Counts the web calls under way, so that one the app starts without awaiting it (such as an
    // approval) keeps the app busy until its reply has come. HttpClient tells its start on the
    // caller's thread; a reply stays counted until the thread it came on has posted the awaiting
    // code's continuation to the loop.
    sealed class WebCalls : EventListener
    {
        public static int Running;
        [ThreadStatic] static int replies;
        static WebCalls() => new WebCalls();

        public static void Watch() { }

        public static void Posted()
        {
            if (replies > 0)
            {
                replies--;
                Interlocked.Decrement(ref Running);
            }
        }

        protected override void OnEventSourceCreated(EventSource source)
        {
            if (source.Name == "System.Net.Http")
                EnableEvents(source, EventLevel.Informational);
        }

        protected override void OnEventWritten(EventWrittenEventArgs e)
        {
            if (e.EventName == "RequestStart")
                Interlocked.Increment(ref Running);
            else if (e.EventName == "RequestStop" && SynchronizationContext.Current is MainLoop)
                Interlocked.Decrement(ref Running);
            else if (e.EventName == "RequestStop")
                replies++;
        }
    }

    // Drives animations in real time: while any animation runs, a 16 ms timer posts a tick to the loop.
    sealed class PhoneTicker : Ticker
    {
        readonly SynchronizationContext loop;
        Timer timer;

        public PhoneTicker(SynchronizationContext loop)
        {
            this.loop = loop;
        }

        public bool Running => timer != null;

        protected override void EnableTimer()
        {
            timer = new Timer(_ => loop.Post(__ =>
            {
                if (Running)
                    SendSignals();
            }, null), null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }
}
