// Stand-in for BestHTTP: the life-cycle states of a request.
namespace BestHTTP
{
    /// <summary>Finished means a response arrived, whatever its status code; the rest end without one.</summary>
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }
}
