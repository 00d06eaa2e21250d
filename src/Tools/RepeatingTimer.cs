/*
 * Runs an action on a System.Threading.Timer at a fixed interval until stopped or disposed. Start
 * and Stop check _isRunning under one lock, so repeated calls do nothing and a tick's Stop on a
 * pool thread cannot interleave with the main thread's. An exception from the action is logged
 * and stops the timer.
 */
using System;
using System.Threading;
using Belriro.Common.Managers;

namespace Belriro.Common.Tools;

/// <summary>
/// A timer that fires repeatedly at a fixed interval.
/// </summary>
internal class RepeatingTimer : IDisposable
{
    private Timer? _timer;
    private readonly TimeSpan _interval;
    private readonly Action _action;
    private bool _isRunning;
    private readonly object _lock = new();

    /// <summary>
    /// Creates a repeating timer.
    /// </summary>
    /// <param name="interval">Time between each tick.</param>
    /// <param name="action">Action to execute on each tick.</param>
    public RepeatingTimer(TimeSpan interval, Action action)
    {
        _interval = interval;
        _action = action;
    }

    /// <summary>
    /// Starts the repeating timer.
    /// </summary>
    public void Start()
    {
        lock (_lock)
        {
            if (_isRunning)
                return;

            // The timer is created halted and stored as running before a due time of zero fires the
            // first tick, so a tick's Stop always finds it. Ticks run on thread-pool threads, not
            // Unity's main thread.
            var timer = new Timer(_ => OnTick(), null, Timeout.InfiniteTimeSpan, _interval);
            _timer = timer;
            _isRunning = true;
            timer.Change(TimeSpan.Zero, _interval);
        }
    }

    private void OnTick()
    {
        try
        {
            _action();
        }
        catch (Exception ex)
        {
            LogManager.Log?.Error($"RepeatingTimer callback threw: {ex.Message}");
            LogManager.Log?.Error(ex.StackTrace ?? "");
            // A throwing action ends all later ticks instead of failing on every interval.
            Stop();
        }
    }

    /// <summary>
    /// Stops the timer.
    /// </summary>
    public void Stop()
    {
        lock (_lock)
        {
            if (!_isRunning)
                return;

            // Setting both times to Infinite halts further scheduling before Dispose. A tick already
            // running can still finish.
            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
            _timer?.Dispose();
            _timer = null;
            _isRunning = false;
        }
    }

    /// <summary>
    /// Disposing only stops the timer, so Start can later create a new Timer.
    /// </summary>
    public void Dispose() => Stop();
}
