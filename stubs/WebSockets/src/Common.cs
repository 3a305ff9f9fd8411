// Stands in for the WebSockets server library's shared types (namespaces WebSockets.Common,
// WebSockets.Server, WebSockets.Events) that 027_WebSocketSigner uses; only the called members.
using System;
using System.IO;
using System.Net.Sockets;

namespace WebSockets.Common
{
    public interface IWebSocketLogger
    {
        void Information(Type type, string format, params object[] args);
        void Warning(Type type, string format, params object[] args);
        void Error(Type type, string format, params object[] args);
        void Error(Type type, Exception exception);
    }
}

namespace WebSockets.Server
{
    public enum ConnectionType { Http, WebSocket, Unknown }

    /// <summary>What the server read of a connection before handing it to a service: the request header and its path.</summary>
    public class ConnectionDetails
    {
        public ConnectionDetails(Stream stream, TcpClient tcpClient, string path, ConnectionType connectionType, string header)
        {
            Stream = stream;
            TcpClient = tcpClient;
            Path = path;
            ConnectionType = connectionType;
            Header = header;
        }

        public Stream Stream { get; }
        public TcpClient TcpClient { get; }
        public string Path { get; }
        public ConnectionType ConnectionType { get; }
        public string Header { get; }
    }

    public interface IService : IDisposable
    {
        void Respond();
    }

    public interface IServiceFactory
    {
        IService CreateInstance(ConnectionDetails connectionDetails);
    }
}

namespace WebSockets.Events
{
    /// <summary>The status code and reason of a close frame (RFC 6455 5.5.1); 1005 when the payload has none.</summary>
    public class ConnectionCloseEventArgs : EventArgs
    {
        public ConnectionCloseEventArgs(int code, string reason)
        {
            Code = code;
            Reason = reason;
        }

        public int Code { get; }
        public string Reason { get; }
    }
}
