/*
 * Bridges a browser page to local signing over a WebSocket. Each text frame is JSON with a
 * "method" field naming an operation. The handler forwards the named fields to a WSCTDispatch
 * instance and usually sends its string result back as one text frame. The dispatcher is created
 * when the connection opens and destroyed on close, so it lives exactly as long as one connection.
 * Signing requests open a modal progress form that blocks the handler until the work finishes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using WebSockets.Events;
using WebSockets.Common;
using WebSockets.Server.WebSocket;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Newtonsoft.Json;
using WebSocketSigner.Basvuru;

namespace WebSocketSigner.Server
{
    class SignerWebSocketService : WebSocketService
    {
        private readonly IWebSocketLogger _logger;
        private readonly TcpClient _tcpClient;
        /// <summary>
        /// Created in OnConnectionOpened and cleared in OnConnectionClose; every branch of
        /// OnTextFrame dereferences it, relying on frames arriving only while the connection is
        /// open.
        /// </summary>
        WSCTDispatch gi;
        public SignerWebSocketService(Stream stream, TcpClient tcpClient, string header, IWebSocketLogger logger)
            : base(stream, tcpClient, header, true, logger)
        {
            _logger = logger;
            _tcpClient = tcpClient;
        }

        /// <summary>
        /// Lets holders of this service, such as the dispatcher given it in OnConnectionOpened,
        /// push text or binary frames to the page.
        /// </summary>
        public void SendToClient(string text)
        {
            Send(text);
        }
        public void SendToClient(byte[] bytes)
        {
            Send(bytes);
        }


        /// <summary>
        /// Parses the frame, logs it with the password masked, then branches on the method name. An
        /// unrecognized method sends nothing. A missing "method" key, or any other required key,
        /// makes the dictionary indexer throw KeyNotFoundException. Fields present but null become
        /// "" through Convert.ToString.
        /// </summary>
        protected override void OnTextFrame(string text)
        {
            // Json.NET fills an object-typed dictionary with long for integers, string for strings
            // and JArray for arrays; later casts and type checks rely on this.
            Dictionary<String, Object> request = JsonConvert.DeserializeObject<Dictionary<String, Object>>(text);
            String method = (String)request["method"];

            // Logs the masked copy so the value under "sif" never reaches the log in clear.
            _logger.Information(this.GetType(), "{0}", "İstek Alındı. Text: " + ArrangeRequestedTextForLog(text));
            _logger.Information(this.GetType(), "{0}", "İstek Alındı. Method: " + method);

            if (method.Equals("jsOturumKoduAl"))
            {
                string oturumKod = gi.JsOturumKoduAl(Convert.ToString(request["serverBase"]), Convert.ToString(request["pathEx"]));
                Send(oturumKod);
            }
            else if (method.Equals("jsKartaGiris"))
            {
                // The password field is passed on as a char array rather than a string.
                string response = gi.JsKartaGiris(Convert.ToString(request["anahtarTip"]), Convert.ToString(request["sif"]).ToCharArray(), Convert.ToString(request["dll"]));
                Send(response);
            }
            else if (method.Equals("jsGirisMetniImzala"))
            {
                string response = gi.JsGirisMetniImzala(Convert.ToString(request["metin"]), Convert.ToString(request["saat"]), Convert.ToString(request["oturumKod"]), Convert.ToString(request["etiket"]));
                Send(response);
            }
            else if (method.Equals("jsGirisMetniAssosImzala"))
            {
                string response = gi.JsGirisMetniAssosImzala(Convert.ToString(request["metin"]), Convert.ToString(request["etiket"]));
                Send(response);
            }
            else if (method.Equals("jsImzaliGiris"))
            {
                string response = gi.JsImzaliGiris(Convert.ToString(request["metin"]), Convert.ToString(request["saat"]), Convert.ToString(request["oturumKod"]), Convert.ToString(request["etiket"]), Convert.ToString(request["serverBase"]), Convert.ToString(request["pathEx"]));
                Send(response);
            }
            else if (method.Equals("signWsct"))
            {
                // Replies with a fixed script snippet instead of a result computed by the
                // dispatcher.
                Send("signWsctLoaded();");
            }
            else if (method.Equals("setParameterFinished"))
            {
                // The whole request becomes the dispatcher's parameter set before signing starts.
                // Only a JSON integer 3 selects PDF signing. {"docType":3} arrives as long 3 and
                // goes to PdfImzala, while {"docType":"3"} arrives as a string and goes to
                // FaturaImzala.
                gi.SignInvParameters = request;
                if (request["docType"] is Int64 && (long)request["docType"] == 3)
                {
                    // Runs inside the modal form, so this frame handler does not return until the
                    // form closes.
                    SwitchToSigningForm(() => { gi.PdfImzala(); });
                }
                else
                {
                    SwitchToSigningForm(() => { gi.FaturaImzala(); });
                }

            }
            else if (method.Equals("basvuruPdfGonder"))
            {
                // Passes the entire request through; the dispatcher reads its own fields.
                gi.BasvuruPdfGonder(request);
            }
            else if (method.Equals("basvuruBisPdfGonder")) // Sadece bis gönderimleri için.
            {
                // Same dispatcher call as basvuruPdfGonder; only the method name differs.
                gi.BasvuruPdfGonder(request);
            }
            else if (method.Equals("jsKartGecerliMi"))
            {
                string response = gi.KartGecerlimi(Convert.ToString(request["etiket"]));
                Send(response);
            }
            else if (method.Equals("jsVeriImzala"))
            {
                // InvariantCulture keeps a decimal amount like 12.5 as "12.5"; under a Turkish
                // culture it would become "12,5".
                string response = gi.VeriImzala(Convert.ToString(request["etiket"]), Convert.ToString(request["faturaNo"]), Convert.ToString(request["odenecekTutar"], System.Globalization.CultureInfo.InvariantCulture), Convert.ToString(request["serverBase"]));
                Send(response);
            }
            else if (method.Equals("faturaItirazTalepKaydet"))
            {
                string response = gi.FaturaItirazTalepKaydet(Convert.ToString(request["etiket"]), Convert.ToString(request["faturaNo"]), Convert.ToString(request["odenecekTutar"], System.Globalization.CultureInfo.InvariantCulture), Convert.ToString(request["aliciSatici"]), Convert.ToString(request["serverBase"]), Convert.ToString(request["belgeNo"]), Convert.ToString(request["belgeTarihi"]), Convert.ToString(request["itirazYontemi"]), Convert.ToString(request["saticiVknTckn"]));
                Send(response);
            }
            else if (method.Equals("faturaItirazTalepListele"))
            {
                string response = gi.FaturaItirazTalepListele(Convert.ToString(request["etiket"]), Convert.ToString(request["serverBase"]), Convert.ToString(request["start"]), Convert.ToString(request["end"]));
                Send(response);
            }
            else if (method.Equals("faturaItirazTalepReddet"))
            {
                // "ettn" must be a JSON array; any other JSON value fails the cast with
                // InvalidCastException.
                string response = gi.FaturaItirazTalepReddet(Convert.ToString(request["etiket"]), (JArray)request["ettn"], Convert.ToString(request["serverBase"]));
                Send(response);
            }
            else if (method.Equals("faturaItirazTalepSil"))
            {
                string response = gi.FaturaItirazTalepSil(Convert.ToString(request["etiket"]), (JArray)request["ettn"], Convert.ToString(request["serverBase"]));
                Send(response);
            }
            else if (method.Equals("faturaItirazTalepKabulEt"))
            {
                string response = gi.FaturaItirazTalepKabulEt(Convert.ToString(request["etiket"]), (JArray)request["ettn"], Convert.ToString(request["serverBase"]));
                Send(response);
            }
            else if (method.Equals("faturaIptalTalepKaydet"))
            {
                string response = gi.FaturaIptalTalepKaydet(Convert.ToString(request["etiket"]), Convert.ToString(request["faturaNo"]), Convert.ToString(request["odenecekTutar"], System.Globalization.CultureInfo.InvariantCulture), Convert.ToString(request["aliciSatici"]), Convert.ToString(request["saticiVknTckn"]), Convert.ToString(request["serverBase"]));
                Send(response);
            }
            else if (method.Equals("faturaIptalTalepListele"))
            {
                string response = gi.FaturaIptalTalepListele(Convert.ToString(request["etiket"]), Convert.ToString(request["serverBase"]), Convert.ToString(request["start"]), Convert.ToString(request["end"]));
                Send(response);
            }
            else if (method.Equals("faturaIptalFaturaIptalEt"))
            {
                // The method name faturaIptalFaturaIptalEt maps to the dispatcher's
                // FaturaIptalTalepKabulEt, which also receives aliciSatici.
                string response = gi.FaturaIptalTalepKabulEt(Convert.ToString(request["etiket"]), (JArray)request["ettn"], Convert.ToString(request["serverBase"]), Convert.ToString(request["aliciSatici"]));
                Send(response);
            }
            else if (method.Equals("faturaIptalTalepReddet"))
            {
                string response = gi.FaturaIptalTalepReddet(Convert.ToString(request["etiket"]), (JArray)request["ettn"], Convert.ToString(request["serverBase"]), Convert.ToString(request["aliciSatici"]));
                Send(response);
            }
            else if (method.Equals("faturaIptalTalepSil"))
            {
                string response = gi.FaturaIptalTalepSil(Convert.ToString(request["etiket"]), (JArray)request["ettn"], Convert.ToString(request["serverBase"]), Convert.ToString(request["aliciSatici"]));
                Send(response);
            }
            else if (method.Equals("setParameterFinishedPdf"))
            { // Paraf Atma
                // Unlike setParameterFinished, PDF signing runs directly on this thread, with no
                // progress form.
                gi.SignInvParameters = request;
                gi.PdfImzala();
            }
            else if (method.Equals("test"))
            {
                gi.Test1();
            }
        }

        /// <summary>
        /// TryGetValue overwrites the "" initializer with null when "dispacthEnable" is absent, so
        /// a missing flag also appends "/dispatch". Only null or the string "true" selects
        /// dispatch; a JSON boolean true arrives as bool and takes the other branch. For example,
        /// "a" with no flag gives "a/dispatch", and "a" with "false" gives "a/".
        /// </summary>
        private string GetServerBaseWithDispatch(Dictionary<String, Object> request)
        {
            Object dispacthEnable = "";
            request.TryGetValue("dispacthEnable", out dispacthEnable);
            String serverBase = Convert.ToString(request["serverBase"]);

            if (dispacthEnable == null || dispacthEnable.Equals("true"))
            {
                serverBase += "/dispatch";
            }
            else
            {
                serverBase += serverBase.EndsWith("/") ? "" : "/";
            }

            return serverBase;
        }

        /// <summary>
        /// Returns the text unchanged when it is empty, is not valid JSON, or has no "sif" key.
        /// Otherwise it replaces the password with the same number of asterisks and re-serializes
        /// the JSON compactly, so {"sif":"1234"} becomes {"sif":"****"}. Parse errors are
        /// swallowed, so logging never breaks request handling.
        /// </summary>
        private string ArrangeRequestedTextForLog(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            string logText = text;
            try
            {
                JObject joText = JObject.Parse(text);
                string KEY = "sif";
                if (joText != null && joText.ContainsKey(KEY))
                {
                    string sifre = joText.GetValue(KEY).ToString();
                    sifre = new string('*', sifre.Length);
                    joText[KEY] = sifre;
                    logText = joText.ToString(Formatting.None);
                }
            }
            catch (Exception)
            { 
            }
            return logText;
        }

        protected override void OnConnectionOpened()
        {
            // Creates the dispatcher only if none exists. It receives this service so it can send
            // replies on the same connection.
            if (gi == null)
            {
                gi = new WSCTDispatch(this);
            }

            // RemoteEndPoint is read only while the client is connected, because the address is
            // logged only in that case.
            if (_tcpClient.Connected)
            {
                _logger.Information(this.GetType(), "Connect: " + ((System.Net.IPEndPoint)_tcpClient.Client.RemoteEndPoint).Address.ToString());
            }
            else
            {
                _logger.Information(this.GetType(), "Connect: Bağlantı kapatılmış. Aktif başka bir bağlantı olabilir.");
            }
            base.OnConnectionOpened();
        }

        /// <summary>
        /// Destroys and releases the dispatcher before handing the close to the base class. The
        /// status code and reason are decoded from the close payload only for logging.
        /// </summary>
        protected override void OnConnectionClose(byte[] payload)
        {
            _logger.Information(this.GetType(), "Close: gi=" + (gi == null ? "NULL" : "NOT NULL"));
            if (gi != null)
            {
                gi.Destroy();
                gi = null;
            }

            var eventArgs = GetConnectionCloseEventArgsFromPayload(payload);
            _logger.Information(this.GetType(), "Close: statusCode=" + eventArgs.Code.ToString() + ", reason=" + eventArgs.Reason);
            base.OnConnectionClose(payload);
        }

        /// <summary>
        /// Shows a modal LoadingForm that runs the action, owned by the startup form of the server
        /// singleton's tray icon. ShowDialog blocks the caller until the form closes.
        /// </summary>
        public void SwitchToSigningForm(Action action)
        {
            LoadingForm f = new LoadingForm("Dokümanlar imzalanıyor...", WebSocketSigner.Properties.Resources.signing, action, SignerServer.getInstance().ProcessIcon.StartupForm);
            f.ShowDialog();
        }
    }
}
