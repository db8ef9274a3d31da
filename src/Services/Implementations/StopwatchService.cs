/*
 * Wraps one Stopwatch per service instance. It starts stopped, so elapsed values stay zero until
 * Start is called, and Reset both stops it and sets the elapsed time back to zero.
 */
using System.Diagnostics;

namespace BaseRazorClassLibrary.Services;

public class StopwatchService : IStopwatchService
{
    private Stopwatch _stopwatch { get; }

    public StopwatchService()
    {
        _stopwatch = new Stopwatch();
    }

    public TimeSpan GetElapsed()
    {
        return _stopwatch.Elapsed;
    }

    public long GetElapsedMilliseconds()
    {
        return _stopwatch.ElapsedMilliseconds;
    }

    public void Start()
    {
        _stopwatch.Start();
    }

    public void Stop()
    {
        _stopwatch.Stop();
    }

    public void Reset()
    {
        _stopwatch.Reset();
    }
}
