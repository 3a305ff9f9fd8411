// Stands in for the WebSockets server library's WebSocket service (namespace WebSockets.Server.WebSocket):
// the RFC 6455 opening handshake answered from the request header the server already read, then text,
// binary, ping and close frames over the connection's stream.
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using WebSockets.Common;
using WebSockets.Events;

namespace WebSockets.Server.WebSocket
{
    /// <summary>
    /// Answers the opening handshake from the header the server already read: 400 when the header
    /// has no Sec-WebSocket-Key, otherwise 101 with the accept value that RFC 6455 derives from the
    /// key. It then reads frames in a loop until a close is handled. Pings get pongs. Text, binary
    /// and continuation frames are gathered into one message that goes to OnTextFrame or
    /// OnBinaryFrame when a final frame arrives. A close frame, or the stream ending or failing,
    /// goes to OnConnectionClose, whose _closed flag ends the loop. Send and the replies each write
    /// one unmasked final frame under a shared lock, so frames sent from different threads are not
    /// interleaved.
    /// </summary>
    public class WebSocketService : IService
    {
        private const string HandshakeGuid = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        private const int OpContinuation = 0, OpText = 1, OpBinary = 2, OpClose = 8, OpPing = 9, OpPong = 10;

        private readonly Stream _stream;
        private readonly TcpClient _tcpClient;
        private readonly string _header;
        private readonly IWebSocketLogger _logger;
        private readonly object _sendLock = new object();
        private bool _closed;

        public WebSocketService(Stream stream, TcpClient tcpClient, string header, bool noDelay, IWebSocketLogger logger)
        {
            _stream = stream;
            _tcpClient = tcpClient;
            _header = header;
            _logger = logger;
            tcpClient.NoDelay = noDelay;
        }

        /// <summary>Answers the handshake and reads frames until the peer closes or the connection ends.</summary>
        public void Respond()
        {
            Match key = Regex.Match(_header, "Sec-WebSocket-Key:\\s*(\\S+)", RegexOptions.IgnoreCase);
            if (!key.Success)
            {
                Http.HttpHelper.WriteHttpHeader("HTTP/1.1 400 Bad Request" + Environment.NewLine + "Connection: close", _stream);
                return;
            }
            string accept;
            using (SHA1 sha1 = SHA1.Create())
                accept = Convert.ToBase64String(sha1.ComputeHash(Encoding.ASCII.GetBytes(key.Groups[1].Value + HandshakeGuid)));
            Http.HttpHelper.WriteHttpHeader("HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept, _stream);
            _stream.Flush();
            OnConnectionOpened();

            MemoryStream message = new MemoryStream();
            int messageOpCode = OpText;
            while (!_closed)
            {
                bool fin;
                int opCode;
                byte[] payload = ReadFrame(out fin, out opCode);
                if (payload == null)
                {
                    // The connection ended without a close frame.
                    OnConnectionClose(new byte[0]);
                    break;
                }
                if (opCode == OpPing)
                    WriteFrame(OpPong, payload);
                else if (opCode == OpClose)
                    OnConnectionClose(payload);
                else if (opCode == OpText || opCode == OpBinary || opCode == OpContinuation)
                {
                    if (opCode != OpContinuation)
                    {
                        messageOpCode = opCode;
                        message.SetLength(0);
                    }
                    message.Write(payload, 0, payload.Length);
                    if (fin)
                    {
                        if (messageOpCode == OpText)
                            OnTextFrame(Encoding.UTF8.GetString(message.ToArray()));
                        else
                            OnBinaryFrame(message.ToArray());
                    }
                }
            }
        }

        public void Send(string text)
        {
            WriteFrame(OpText, Encoding.UTF8.GetBytes(text));
        }

        public void Send(byte[] bytes)
        {
            WriteFrame(OpBinary, bytes);
        }

        protected virtual void OnTextFrame(string text)
        {
        }

        protected virtual void OnBinaryFrame(byte[] bytes)
        {
        }

        protected virtual void OnConnectionOpened()
        {
            _logger.Information(GetType(), "WebSocket connection opened");
        }

        /// <summary>Answers the peer's close frame with the same status and ends the read loop.</summary>
        protected virtual void OnConnectionClose(byte[] payload)
        {
            if (!_closed)
            {
                _closed = true;
                try
                {
                    WriteFrame(OpClose, payload.Length >= 2 ? new[] { payload[0], payload[1] } : new byte[0]);
                }
                catch (IOException)
                {
                }
                catch (ObjectDisposedException)
                {
                }
            }
        }

        protected ConnectionCloseEventArgs GetConnectionCloseEventArgsFromPayload(byte[] payload)
        {
            if (payload == null || payload.Length < 2)
                return new ConnectionCloseEventArgs(1005, string.Empty);
            return new ConnectionCloseEventArgs((payload[0] << 8) | payload[1], Encoding.UTF8.GetString(payload, 2, payload.Length - 2));
        }

        /// <summary>Reads one frame and unmasks its payload; null when the stream ends first.</summary>
        private byte[] ReadFrame(out bool fin, out int opCode)
        {
            fin = false;
            opCode = 0;
            byte[] head = ReadBytes(2);
            if (head == null)
                return null;
            fin = (head[0] & 0x80) != 0;
            opCode = head[0] & 0x0F;
            bool masked = (head[1] & 0x80) != 0;
            long length = head[1] & 0x7F;
            if (length == 126)
            {
                byte[] ext = ReadBytes(2);
                if (ext == null)
                    return null;
                length = (ext[0] << 8) | ext[1];
            }
            else if (length == 127)
            {
                byte[] ext = ReadBytes(8);
                if (ext == null)
                    return null;
                length = 0;
                for (int i = 0; i < 8; i++)
                    length = (length << 8) | ext[i];
            }
            byte[] mask = masked ? ReadBytes(4) : null;
            if (masked && mask == null)
                return null;
            byte[] payload = ReadBytes((int)length);
            if (payload != null && masked)
                for (int i = 0; i < payload.Length; i++)
                    payload[i] ^= mask[i % 4];
            return payload;
        }

        private byte[] ReadBytes(int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            try
            {
                while (read < count)
                {
                    int n = _stream.Read(buffer, read, count - read);
                    if (n <= 0)
                        return null;
                    read += n;
                }
            }
            catch (IOException)
            {
                return null;
            }
            catch (ObjectDisposedException)
            {
                return null;
            }
            return buffer;
        }

        /// <summary>Writes one unmasked, final frame (server frames are never masked).</summary>
        private void WriteFrame(int opCode, byte[] payload)
        {
            MemoryStream frame = new MemoryStream();
            frame.WriteByte((byte)(0x80 | opCode));
            if (payload.Length < 126)
                frame.WriteByte((byte)payload.Length);
            else if (payload.Length <= 0xFFFF)
            {
                frame.WriteByte(126);
                frame.WriteByte((byte)(payload.Length >> 8));
                frame.WriteByte((byte)payload.Length);
            }
            else
            {
                frame.WriteByte(127);
                for (int i = 7; i >= 0; i--)
                    frame.WriteByte((byte)((long)payload.Length >> (8 * i)));
            }
            frame.Write(payload, 0, payload.Length);
            lock (_sendLock)
            {
                frame.WriteTo(_stream);
                _stream.Flush();
            }
        }

        public virtual void Dispose()
        {
        }
    }
}
