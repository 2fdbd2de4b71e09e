// Stands in for Android's main Looper/Handler: the one UI thread of the app, running posted actions and delayed
// callbacks in order, with a SynchronizationContext so awaits on it continue on it. The host starts it and can wait
// until the app is idle.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Xamarin.Forms.Platform.Android
{
    public sealed class UiThread
    {
        [ThreadStatic]
        static UiThread current;

        readonly object gate = new object();
        readonly Queue<Action> ready = new Queue<Action>();
        readonly List<(long due, long seq, Action action)> delayed = new List<(long, long, Action)>();
        readonly Stopwatch clock = Stopwatch.StartNew();
        readonly Thread thread;
        long sequence;
        long lastWork;
        int running;
        int pendingOperations;
        bool stopping;

        UiThread(string name)
        {
            thread = new Thread(Loop) { Name = name, IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
        }

        /// <summary>The UI thread the calling code runs on, or null off it.</summary>
        public static UiThread Current => current;

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>host side: runs on the UI thread after each action (the renderer catching up with the change).</summary>
        public Action AfterEach { get; set; }

        /// <summary>host side: raised on the UI thread when an action throws (the phone would crash the app).</summary>
        public event Action<Exception> UnhandledException;

        /// <summary>host side: starts the UI thread.</summary>
        public static UiThread Start(string name = "main")
        {
            var ui = new UiThread(name);
            ui.thread.Start();
            return ui;
        }

        public void Post(Action action)
        {
            lock (gate)
            {
                ready.Enqueue(action);
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>Runs <paramref name="action"/> after <paramref name="delay"/> (a Handler.postDelayed).</summary>
        public void PostDelayed(Action action, TimeSpan delay)
        {
            lock (gate)
            {
                delayed.Add((clock.ElapsedMilliseconds + (long)delay.TotalMilliseconds, sequence++, action));
                Monitor.PulseAll(gate);
            }
        }

        /// <summary>host side: runs <paramref name="func"/> on the UI thread and returns its result.</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (IsCurrent)
            {
                return func();
            }
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                throw new AggregateException(error);
            }
            return result;
        }

        /// <summary>host side: runs <paramref name="action"/> on the UI thread and waits for it.</summary>
        public void Invoke(Action action)
        {
            Invoke<object>(() =>
            {
                action();
                return null;
            });
        }

        /// <summary>
        /// host side: waits until the app is idle: nothing ready to run and either no asynchronous operation pending
        /// (async void methods, event-based async calls) for <paramref name="quiet"/>, or nothing run at all for
        /// <paramref name="settle"/> (operations waiting for something outside, e.g. the user); at most
        /// <paramref name="limit"/>. Delayed callbacks (timers, animation ticks) are not waited for.
        /// <paramref name="waitingForUser"/> (called off the UI thread) tells when the app waits for the user.
        /// </summary>
        public void WaitForIdle(TimeSpan quiet, TimeSpan settle, TimeSpan limit, Func<bool> waitingForUser = null)
        {
            long end = clock.ElapsedMilliseconds + (long)limit.TotalMilliseconds;
            while (true)
            {
                long now;
                bool busy;
                int operations;
                long since;
                lock (gate)
                {
                    now = clock.ElapsedMilliseconds;
                    busy = ready.Count > 0 || running > 0;
                    operations = pendingOperations;
                    since = now - lastWork;
                }
                if (now >= end)
                {
                    return;
                }
                if (!busy)
                {
                    bool settled = operations == 0 || since >= settle.TotalMilliseconds || (waitingForUser != null && waitingForUser());
                    if (settled && since >= quiet.TotalMilliseconds)
                    {
                        return;
                    }
                }
                Thread.Sleep(10);
            }
        }

        /// <summary>host side: stops the UI thread once the action running now returns.</summary>
        public void Stop()
        {
            lock (gate)
            {
                stopping = true;
                Monitor.PulseAll(gate);
            }
            if (!IsCurrent)
            {
                thread.Join(TimeSpan.FromSeconds(5));
            }
        }

        void Loop()
        {
            current = this;
            SynchronizationContext.SetSynchronizationContext(new UiSynchronizationContext(this));
            while (true)
            {
                Action action;
                bool work;
                lock (gate)
                {
                    while (true)
                    {
                        if (stopping)
                        {
                            return;
                        }
                        if (ready.Count > 0)
                        {
                            action = ready.Dequeue();
                            work = true;
                            break;
                        }
                        long now = clock.ElapsedMilliseconds;
                        int next = -1;
                        for (int i = 0; i < delayed.Count; i++)
                        {
                            if (next < 0 || delayed[i].due < delayed[next].due || (delayed[i].due == delayed[next].due && delayed[i].seq < delayed[next].seq))
                            {
                                next = i;
                            }
                        }
                        if (next >= 0 && delayed[next].due <= now)
                        {
                            action = delayed[next].action;
                            delayed.RemoveAt(next);
                            work = false;
                            break;
                        }
                        Monitor.Wait(gate, next >= 0 ? (int)Math.Max(1, delayed[next].due - now) : Timeout.Infinite);
                    }
                    running++;
                }
                try
                {
                    action();
                    AfterEach?.Invoke();
                }
                catch (Exception e)
                {
                    if (UnhandledException == null)
                    {
                        throw;
                    }
                    UnhandledException(e);
                }
                finally
                {
                    lock (gate)
                    {
                        running--;
                        if (work)
                        {
                            lastWork = clock.ElapsedMilliseconds;
                        }
                    }
                }
            }
        }

        void OperationStarted()
        {
            Interlocked.Increment(ref pendingOperations);
        }

        void OperationCompleted()
        {
            lock (gate)
            {
                pendingOperations--;
                lastWork = clock.ElapsedMilliseconds;
            }
        }

        sealed class UiSynchronizationContext : SynchronizationContext
        {
            readonly UiThread ui;

            public UiSynchronizationContext(UiThread ui)
            {
                this.ui = ui;
            }

            public override void Post(SendOrPostCallback d, object state) => ui.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state) => ui.Invoke(() => d(state));

            public override void OperationStarted() => ui.OperationStarted();

            public override void OperationCompleted() => ui.OperationCompleted();

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
