using System;

namespace Selvadex.Core.Logging.Attributes
{
    /// <summary>
    /// What data a log aspect writes: the request (arguments), the response (return value), or both.
    /// </summary>
    [Flags]
    public enum LogDataBehavior
    {
        Request = 1,
        Response = 2,
        RequestResponse = Request | Response
    }
}
