/*
 * Chooses a service for each accepted connection from its detected type. Plain HTTP gets the fixed
 * welcome page, with "/" as the web root. WebSocket upgrades get the signing service, which also
 * receives the TcpClient and the handshake header. Any other type gets a bad-request response. The
 * single logger given to the constructor is passed to every service.
 */
using System.Net.Sockets;
using WebSockets.Common;
using WebSockets.Server;
using WebSockets.Server.Http;

namespace WebSocketSigner.Server
{
    class ServiceFactory : IServiceFactory
    {
        private readonly IWebSocketLogger _logger;

        public ServiceFactory(IWebSocketLogger logger)
        {
            this._logger = logger;
        }

        /// <summary>
        /// Builds a new service object per connection; nothing is cached or shared between
        /// connections apart from the logger.
        /// </summary>
        public IService CreateInstance(ConnectionDetails connectionDetails)
        {
            switch (connectionDetails.ConnectionType)
            {
                case ConnectionType.Http:
                    {
                        return new DefaultHttpService(connectionDetails.Stream, connectionDetails.Path, "/", _logger);
                    }

                case ConnectionType.WebSocket:
                    {
                        return new SignerWebSocketService(connectionDetails.Stream, connectionDetails.TcpClient, connectionDetails.Header, _logger);
                    }

                default:
                    {
                        return new BadRequestService(connectionDetails.Stream, connectionDetails.Header, _logger);
                    }
            }
        }
    }
}
