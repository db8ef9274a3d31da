/*
 * Timer contract: start, stop and reset it, and read the elapsed time as a TimeSpan or as whole
 * milliseconds.
 */
namespace BaseRazorClassLibrary.Services;

public interface IStopwatchService
{
    TimeSpan GetElapsed();
    long GetElapsedMilliseconds();
    void Start();
    void Stop();
    void Reset();
}
