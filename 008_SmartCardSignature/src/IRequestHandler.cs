using System;
using System.Net;

namespace SmartCardSignature
{
    /// <summary>
    /// A route of the agent: the host (Program) calls Invoke for a request whose path and method match, and writes the
    /// returned JSON. A handler reports a failure by setting the response status code and throwing.
    /// </summary>
    public interface IRequestHandler
    {
        string Path { get; }
        string HttpMethod { get; }
        Func<HttpListenerContext, string> Invoke { get; }
    }
}
