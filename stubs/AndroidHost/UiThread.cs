// Stand-in for Android's main (UI) thread: one thread with its own SynchronizationContext and
// timers, given to MAUI as its DispatcherProvider.
using System.Collections.Concurrent;

namespace AndroidHost;

public sealed class UiThread : IDispatcher, IDispatcherProvider
{
    readonly BlockingCollection<Action> queue = new();
    readonly Thread thread;

    public UiThread()
    {
        thread = new Thread(Run) { IsBackground = true, Name = "main" };
        thread.Start();
    }

    /// <summary>What the app's code threw on the UI thread; each is logged as a crash would be.</summary>
    public List<Exception> Crashes { get; } = new();

    public bool IsDispatchRequired => Thread.CurrentThread != thread;

    public bool Dispatch(Action action)
    {
        queue.Add(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        Task.Delay(delay).ContinueWith(_ => Dispatch(action));
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    /// <summary>
    /// MAUI's Android provider returns null on a thread without a looper, whereas this one returns
    /// the UI thread's dispatcher for every thread.
    /// </summary>
    public IDispatcher? GetForCurrentThread() => this;

    /// <summary>Runs a function on the UI thread and waits for its result.</summary>
    public T Invoke<T>(Func<T> function)
    {
        if (!IsDispatchRequired)
        {
            return function();
        }
        var done = new TaskCompletionSource<T>();
        Dispatch(() =>
        {
            try
            {
                done.SetResult(function());
            }
            catch (Exception e)
            {
                done.SetException(e);
            }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public void Invoke(Action action) => Invoke(() =>
    {
        action();
        return true;
    });

    void Run()
    {
        SynchronizationContext.SetSynchronizationContext(new UiContext(this));
        foreach (var action in queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Android ends the process on an uncaught exception on the main thread; here the
                // exception is logged and recorded in Crashes, and the loop goes on to the next
                // action.
                Console.WriteLine("E/AndroidRuntime: " + e);
                Crashes.Add(e);
            }
        }
    }

    sealed class UiContext : SynchronizationContext
    {
        readonly UiThread ui;

        public UiContext(UiThread ui)
        {
            this.ui = ui;
        }

        public override void Post(SendOrPostCallback d, object? state) => ui.Dispatch(() => d(state));

        public override void Send(SendOrPostCallback d, object? state) => ui.Invoke(() => d(state));

        public override SynchronizationContext CreateCopy() => this;
    }

    sealed class UiTimer : IDispatcherTimer
    {
        readonly UiThread ui;
        Timer? timer;

        public UiTimer(UiThread ui)
        {
            this.ui = ui;
        }

        public TimeSpan Interval { get; set; } = TimeSpan.FromMilliseconds(16);
        public bool IsRepeating { get; set; } = true;
        public bool IsRunning => timer != null;
        public event EventHandler? Tick;

        public void Start()
        {
            timer?.Dispose();
            timer = new Timer(_ => ui.Dispatch(OnTick), null, Interval, IsRepeating ? Interval : Timeout.InfiniteTimeSpan);
        }

        public void Stop()
        {
            timer?.Dispose();
            timer = null;
        }

        void OnTick()
        {
            if (timer == null)
            {
                return;
            }
            if (!IsRepeating)
            {
                Stop();
            }
            Tick?.Invoke(this, EventArgs.Empty);
        }
    }
}
