// Stand-in for Android's main thread (Looper.MainLooper and its MessageQueue): one UI thread with a message loop
// and a SynchronizationContext, so that `await` in screen code comes back to it. Not part of Android's API: the
// machinery that the Android stand-in and stubs/Device share.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Android.StandIn
{
    static class UiLoop
    {
        class Message
        {
            public long Due;
            public Action Action;
        }

        static readonly object gate = new object();
        static readonly List<Message> queue = new List<Message>();
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static Thread thread;
        static int running;
        static int asyncOperations;
        static int backgroundWork;

        public static readonly UiSynchronizationContext Context = new UiSynchronizationContext();

        /// <summary>Errors thrown out of app code run on the loop (the app would have crashed); the device shows them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static long Now { get { return clock.ElapsedMilliseconds; } }

        public static bool IsUiThread { get { return thread != null && Thread.CurrentThread == thread; } }

        public static void Start()
        {
            lock (gate)
            {
                if (thread != null)
                {
                    return;
                }
                thread = new Thread(Loop) { IsBackground = true, Name = "main" };
                thread.Start();
            }
        }

        public static void Post(Action action, long delayMillis = 0)
        {
            Start();
            lock (gate)
            {
                // due in whole milliseconds rounded up, so that a delayed message never runs before its delay is over
                var message = new Message { Due = (long)Math.Ceiling(clock.Elapsed.TotalMilliseconds) + Math.Max(0, delayMillis), Action = action };
                int i = queue.Count;
                while (i > 0 && (queue[i - 1].Due > message.Due))
                {
                    i--;
                }
                queue.Insert(i, message);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs the action on the UI thread and waits for it; an exception it throws comes back here.</summary>
        public static void Run(Action action)
        {
            if (IsUiThread)
            {
                action();
                return;
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try { action(); }
                    catch (Exception ex) { error = ex; }
                    finally { done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static T Run<T>(Func<T> func)
        {
            T result = default(T);
            Run(() => { result = func(); });
            return result;
        }

        static void Loop()
        {
            SynchronizationContext.SetSynchronizationContext(Context);
            while (true)
            {
                Message next = null;
                lock (gate)
                {
                    while (next == null)
                    {
                        if (queue.Count > 0 && queue[0].Due <= Now)
                        {
                            next = queue[0];
                            queue.RemoveAt(0);
                            running = 1;
                        }
                        else if (queue.Count > 0)
                        {
                            Monitor.Wait(gate, (int)Math.Max(1, queue[0].Due - Now));
                        }
                        else
                        {
                            Monitor.Wait(gate);
                        }
                    }
                }
                try
                {
                    next.Action();
                }
                catch (Exception ex)
                {
                    Report(ex);
                }
                finally
                {
                    lock (gate)
                    {
                        running = 0;
                        Monitor.PulseAll(gate);
                    }
                }
            }
        }

        public static void Report(Exception ex)
        {
            lock (Errors)
            {
                Errors.Add(ex);
            }
        }

        internal static void OperationStarted() { Interlocked.Increment(ref asyncOperations); }

        internal static void OperationCompleted() { Interlocked.Decrement(ref asyncOperations); }

        public static void BackgroundStarted() { Interlocked.Increment(ref backgroundWork); }

        public static void BackgroundCompleted() { Interlocked.Decrement(ref backgroundWork); }

        /// <summary>How far ahead a delayed message still counts as work to wait for.</summary>
        const long DelayHorizonMillis = 5000;

        static bool Busy()
        {
            lock (gate)
            {
                if (running != 0)
                {
                    return true;
                }
                if (queue.Count > 0 && queue[0].Due <= Now + DelayHorizonMillis)
                {
                    return true;
                }
            }
            return Volatile.Read(ref asyncOperations) > 0
                || Volatile.Read(ref backgroundWork) > 0
                || HttpWatch.InFlight > 0
                || ThreadPool.PendingWorkItemCount > 0;
        }

        /// <summary>
        /// Waits until the loop has nothing to do, no async void handler of the app is still awaiting, no AsyncTask
        /// runs in the background and no request of the app is on the way, for a short quiet time on end.
        /// </summary>
        public static bool WaitIdle(TimeSpan timeout, int quietMillis = 150)
        {
            Start();
            HttpWatch.Start();
            var limit = Now + (long)timeout.TotalMilliseconds;
            long quietSince = -1;
            while (Now < limit)
            {
                if (Busy())
                {
                    quietSince = -1;
                }
                else if (quietSince < 0)
                {
                    quietSince = Now;
                }
                else if (Now - quietSince >= quietMillis)
                {
                    return true;
                }
                Thread.Sleep(10);
            }
            return false;
        }
    }

    sealed class UiSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            UiLoop.Post(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            UiLoop.Run(() => d(state));
        }

        public override void OperationStarted()
        {
            UiLoop.OperationStarted();
        }

        public override void OperationCompleted()
        {
            UiLoop.OperationCompleted();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    /// <summary>
    /// The context of the app's code on the stand-in's worker threads (services): an async void method begun there counts
    /// as work to wait for until it ends, and its continuations run on the thread pool.
    /// </summary>
    sealed class BackgroundSynchronizationContext : SynchronizationContext
    {
        public static readonly BackgroundSynchronizationContext Instance = new BackgroundSynchronizationContext();

        public override void Post(SendOrPostCallback d, object state)
        {
            UiLoop.BackgroundStarted();
            ThreadPool.QueueUserWorkItem(_ => Run(() => d(state)));
        }

        /// <summary>Runs app code (begun by BackgroundStarted) with this context; what it throws is reported.</summary>
        public void Run(Action action)
        {
            SetSynchronizationContext(this);
            try { action(); }
            catch (Exception ex) { UiLoop.Report(ex); }
            finally
            {
                SetSynchronizationContext(null);
                UiLoop.BackgroundCompleted();
            }
        }

        public override void OperationStarted()
        {
            UiLoop.OperationStarted();
        }

        public override void OperationCompleted()
        {
            UiLoop.OperationCompleted();
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    /// <summary>Counts the HTTP requests on the way (System.Net.Http's diagnostics), less the SignalR transport's.</summary>
    static class HttpWatch
    {
        static int started;
        static int inFlight;
        static readonly System.Collections.Concurrent.ConcurrentDictionary<object, bool> requests = new System.Collections.Concurrent.ConcurrentDictionary<object, bool>();

        public static int InFlight { get { return Volatile.Read(ref inFlight); } }

        public static void Start()
        {
            if (Interlocked.Exchange(ref started, 1) == 1)
            {
                return;
            }
            DiagnosticListener.AllListeners.Subscribe(new ListenerObserver());
        }

        class ListenerObserver : IObserver<DiagnosticListener>
        {
            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(new EventObserver(), (name, a, b) => true);
                }
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }

        class EventObserver : IObserver<KeyValuePair<string, object>>
        {
            public void OnNext(KeyValuePair<string, object> value)
            {
                if (value.Value == null)
                {
                    return;
                }
                var request = value.Value.GetType().GetProperty("Request")?.GetValue(value.Value) as System.Net.Http.HttpRequestMessage;
                if (request == null)
                {
                    return;
                }
                if (value.Key == "System.Net.Http.HttpRequestOut.Start")
                {
                    var uri = request.RequestUri == null ? "" : request.RequestUri.AbsolutePath;
                    if (uri.IndexOf("/signalr/", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return;
                    }
                    if (requests.TryAdd(request, true))
                    {
                        Interlocked.Increment(ref inFlight);
                    }
                }
                else if (value.Key == "System.Net.Http.HttpRequestOut.Stop")
                {
                    bool ignored;
                    if (requests.TryRemove(request, out ignored))
                    {
                        Interlocked.Decrement(ref inFlight);
                    }
                }
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
