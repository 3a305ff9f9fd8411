/*
 * Signs documents from a web page through local HTTP GET actions, and each action either signs in
 * this process or hands the job to a separate local helper. Every action first calls
 * CheckIsLocalCall, which throws for requests that are not from the local machine. When the
 * setting read by checkSysaRioTray is "true", the helper path is used. The signing action claims a
 * single slot with tryBeginExternalCall and fills the static externalCallParameters. The helper
 * polls CheckExternalCallExits, does the work and reports back through SetExternalCallResult,
 * while the action sleeps in a loop until the result flag is raised. Otherwise the action signs
 * with the KamuSM library and POSTs the Base64 result to PostSigned.aspx on the host taken from
 * the document path.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web.Http;
using System.Xml;
using log4net;
using System.Configuration;
using KamuSM;
using System.Diagnostics;
using KamuSMController.Classes;

namespace KamuSMController
{
    /// <summary>
    /// Web API actions whose static fields link request threads to the helper's polling calls: the
    /// helper reads and writes them from its own requests while a signing request waits on them.
    /// </summary>
    public class SignerController : ApiController
    {

        private static readonly ConcurrentBag<StreamWriter> _Writers = new ConcurrentBag<StreamWriter>();

        /// <summary>
        /// Shared logger named after the declaring type, through the reflection lookup.
        /// </summary>
        private static ILog LOGGER = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Caches the outcome of checkSysaRioTray as the text "true" or "false"; null means the
        /// setting has not been read yet.
        /// </summary>
        private static string isdalronexexist = null;
        /// <summary>
        /// Single-slot flag: true while one helper hand-off is in progress. tryBeginExternalCall
        /// sets it under externalCallLock, and each hand-off path clears it when it finishes, times
        /// out or fails.
        /// </summary>
        public static bool waitforexternalcall = false;
        /// <summary>
        /// Raised by SetExternalCallResult when the helper reports back; each hand-off clears it
        /// before waiting, and the wait loops poll it. It starts as true.
        /// </summary>
        public static bool externalcallreturned = true;
        /// <summary>
        /// Boolean result reported by the helper, returned to the web caller when no error text
        /// came back.
        /// </summary>
        public static bool externalcallresult = false;
        public static string externalcallmethod = null;
        /// <summary>
        /// Error text from the helper; null after a report means success, and any other value is
        /// rethrown to the web caller as the exception message.
        /// </summary>
        public static string externalargumentexception = null;


        /// <summary>
        /// The job the helper sees when it polls: method name, document path, PIN, timestamp text
        /// and the xlong flag. Each hand-off replaces it with a new instance, and
        /// SetExternalCallResult resets it with an empty MethodName.
        /// </summary>
        public static ExternalCallParameters externalCallParameters = new ExternalCallParameters();
#region methods

        /// <summary>
        /// Decides whether signing goes to the helper. The app setting is read only while the cache
        /// is null, and the first answer then holds for the life of the process. For example, with
        /// the setting "true" the cache becomes "true" and stays so; with it missing or "false" the
        /// cache becomes "false", and later calls keep "false" through the else-if branch.
        /// </summary>
        private static bool checkSysaRioTray()
        {
            // The comparison is exact and case-sensitive, so "True" or "yes" select in-process
            // signing.
            if (isdalronexexist == null && ConfigurationSettings.AppSettings["SysaRioTray"] != null && ConfigurationSettings.AppSettings["SysaRioTray"] == "true")
            {
                isdalronexexist = "true";
                LOGGER.Debug("SysaRio tray çalışmalı");
            }
            else if (isdalronexexist != "true")
            {
                isdalronexexist = "false";
            }
            if (isdalronexexist == "false") return false;
            return true;
        }

        /// <summary>
        /// Copies the UTF-16 code units of the string as raw bytes, two per character, with no text
        /// encoding applied. For example, "AB" gives four bytes. The signing actions use it for the
        /// POST body, so the body is twice the length of the Base64 text.
        /// </summary>
        private static byte[] GetBytes(string str)
        {
            // str.Length * 2 is exactly the byte size of the char array, so BlockCopy fills the
            // buffer with nothing left over.
            byte[] bytes = new byte[str.Length * 2];
            System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Guards only the test-and-set in tryBeginExternalCall; the other shared fields are read
        /// and written without it.
        /// </summary>
        private static readonly object externalCallLock = new object();

        /// <summary>
        /// Claims the hand-off slot atomically: it returns false if another request holds it, and
        /// otherwise sets the flag and returns true. Callers retry every 100 ms.
        /// </summary>
        private static bool tryBeginExternalCall()
        {
            lock (externalCallLock)
            {
                if (waitforexternalcall) return false;
                waitforexternalcall = true;
                return true;
            }
        }

        [HttpGet]
        public bool CheckIsLocalCall(bool cilCall)
        {
            // MS_IsLocal is the request property Web API hosting sets to true for local requests.
            // When it is missing or false, the method throws ArgumentException, so it never
            // returns false.
            if (Request.Properties.TryGetValue("MS_IsLocal", out object isLocal) && (bool)isLocal)
                return true;
            else
                throw new ArgumentException("Sadece kullanıcı makinasından çağrılabilir");
        }

        /// <summary>
        /// Polled by the helper to find pending work. When no hand-off is active, MethodName is
        /// blanked so the helper sees nothing to run, even if stale parameters remain.
        /// </summary>
        [HttpGet]
        public ExternalCallParameters CheckExternalCallExits()
        {
            if (!CheckIsLocalCall(false)) return null;
            if (!waitforexternalcall) externalCallParameters.MethodName = "";
            return externalCallParameters;
        }

        /// <summary>
        /// Called by the helper when it finishes. Raising externalcallreturned ends the wait loop
        /// of the signing request that is blocked, and that request then reads externalcallresult
        /// and externalargumentexception.
        /// </summary>
        [HttpGet]
        public void SetExternalCallResult(string externalMethod, bool result, string eError)
        {
            if (!CheckIsLocalCall(false)) return;
            externalcallmethod = externalMethod;
            externalargumentexception = eError;
            externalcallreturned = true;
            externalcallresult = result;
            // Fresh parameters with an empty MethodName stop the next poll from running the same
            // job a second time.
            externalCallParameters = new ExternalCallParameters();
            externalCallParameters.MethodName = "";
        }

        /// <summary>
        /// Returns the certificate summary kept in SignerConstants; the bool parameter is not read.
        /// </summary>
        [HttpGet]
        public string GetCurrentCertInfoShort(bool gccShort)
        {
            if (!CheckIsLocalCall(false)) return null;
            return SignerConstants.currentCertInfo;
        }

        [HttpGet]
        public string GetCurrentCertInfoFull(bool gccFull)
        {
            if (!CheckIsLocalCall(false)) return null;
            return SignerConstants.currentCertInfoFull;
        }


        /// <summary>
        /// Signs a document with a timestamp and returns true once the signed bytes have been
        /// posted. Paths containing "testisalive" return true at once, before any helper or signing
        /// work, and act as a liveness probe. With the helper enabled, the helper gets the
        /// timestamp text still encoded and its result is returned. Otherwise ESXLongSign.SignStamp
        /// produces the bytes, and they are posted to PostSigned.aspx with xlong=true.
        /// </summary>
        [HttpGet]
        public bool SignStamp(string tsElementsDescripted, string sdocumentPath, string spin)
        {
            if (!CheckIsLocalCall(false)) return false;
            if (sdocumentPath.Contains("testisalive")) return true;

            if (checkSysaRioTray())
            {
                int totwait = 0;
                // Waits for the single hand-off slot: 600 tries of 100 ms each, about 60 s, before
                // it gives up with an exception.
                while (!tryBeginExternalCall())
                {
                    Thread.Sleep(100);
                    totwait++;
                    if (totwait == 600)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                    }
                }

                // The helper reads these fields after its next poll. MethodName is what
                // CheckExternalCallExits exposes, so it is set last among the parameters.
                externalCallParameters = new ExternalCallParameters();
                externalCallParameters.DocumentPath = sdocumentPath;
                externalCallParameters.Pin = spin;
                externalCallParameters.TimeStamp = tsElementsDescripted;
                externalCallParameters.MethodName = "SignStamp";

                externalcallmethod = "SignStamp";
                externalargumentexception = null;
                // Cleared so that the wait loop below waits for this job's report and not a report
                // left from an earlier one.
                externalcallreturned = false;

                totwait = 0;
                // Polls every 500 ms. The throw at count 120 comes after about 60 s, so the loop
                // bound of 121 is never reached.
                while (!externalcallreturned && totwait < 121)
                {
                    Thread.Sleep(500);
                    totwait++;
                    if (totwait == 120)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SmartCard yöneticisinden cevap alınamadı!");
                    }
                }
                // A null error text means success: the slot and flags are reset and the helper's
                // boolean is returned. Otherwise the text is saved, the state is reset and the
                // text is rethrown.
                if (externalargumentexception == null)
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    return externalcallresult;
                }
                else
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    string t = externalargumentexception;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    throw new ArgumentException(t);
                }
            }



            WebRequest request;
            LOGGER.Debug("BEFORE " + tsElementsDescripted + "  " + sdocumentPath);
            // Turns the marker "ees*" back into "+" and "e*e*s" back into "&" before the timestamp
            // text is used. For example, "aees*be*e*sc" becomes "a+b&c". The replacements run in
            // that order.
            tsElementsDescripted = tsElementsDescripted.Replace("ees*", "+"); tsElementsDescripted = tsElementsDescripted.Replace("e*e*s", "&");
            LOGGER.Debug(tsElementsDescripted + "  " + sdocumentPath);
            byte[] docBytes;
            try
            {
                // Library failures are rewrapped as ArgumentException. The inner exception's
                // message is used when there is one, so the web caller sees the underlying cause
                // and not the wrapper's text.
                docBytes = KamuSM.ESXLongSign.SignStamp(tsElementsDescripted, sdocumentPath, spin);
            }
            catch (Exception e)
            {
                if (e.InnerException == null)
                {
                    LOGGER.Debug(e.Message.ToString());
                    System.Diagnostics.Process.GetCurrentProcess().Refresh();
                    throw new ArgumentException(e.Message.ToString());
                }
                else
                {
                    LOGGER.Debug(e.InnerException.ToString());
                    throw new ArgumentException(e.InnerException.Message.ToString());
                }
            }

            try
            {
                request = WebRequest.Create(sdocumentPath.Split('/')[0] + sdocumentPath.Split('/')[1] + "//" + sdocumentPath.Split('/')[2] + "/ESign/PostSigned.aspx?xlong=true&documentPath=" + sdocumentPath.Split('/')[4]);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";
                String docB64 = Convert.ToBase64String(docBytes);
                // The body is the Base64 text sent as UTF-16 bytes. For example, 3 signed bytes
                // become 4 Base64 characters and then an 8-byte body.
                byte[] docB64bytes = GetBytes(docB64);

                // ContentLength must match the bytes written to the request stream exactly, or the
                // request fails.
                request.ContentLength = docB64bytes.Length;
                LOGGER.Debug("SignDocument.GetRequestStream before");
                Stream writer = request.GetRequestStream();
                writer.Write(docB64bytes, 0, docB64bytes.Length);
                writer.Close();
                LOGGER.Debug("SignDocument.GetRequestStream after");
                // A non-success HTTP status surfaces here as a WebException, which the catch below
                // turns into an ArgumentException.
                WebResponse response = request.GetResponse();
                response.Close();
            }
            catch (WebException wex)
            {
                // Reads the error response body as XML. If its first faultstring element has text,
                // that text becomes the exception message; otherwise the WebException message is
                // used.
                WebResponse response = wex.Response;
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    String xmldata = reader.ReadToEnd();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmldata);
                    XmlNodeList faultNode = doc.GetElementsByTagName("faultstring");
                    if (faultNode != null && faultNode.Count > 0 && !string.IsNullOrEmpty(faultNode[0].InnerText))
                    {
                        LOGGER.Debug("SignStamp exception " + faultNode[0].InnerText);
                        throw new ArgumentException(faultNode[0].InnerText);
                    }
                }
                LOGGER.Debug("SignStamp exception" + wex.ToString());
                throw new ArgumentException(wex.Message);
            }

            // True means only that signing and the upload both finished without an exception.
            return true;
        }

        /// <summary>
        /// Signs one document with ESXLongSign.SignDocumentP4 and posts it with xlong=true. It
        /// follows the same local-check, liveness-probe, helper hand-off and upload steps as
        /// SignStamp, but has no timestamp.
        /// </summary>
        [HttpGet]
        public bool SignDocumentP4(string documentPathP4, string pinP4)
        {

            if (!CheckIsLocalCall(false)) return false;
            if (documentPathP4.Contains("testisalive")) return true;

            if (checkSysaRioTray())
            {
                int totwait = 0;
                while (!tryBeginExternalCall())
                {
                    Thread.Sleep(100);
                    totwait++;
                    if (totwait == 600)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                    }
                }

                externalCallParameters = new ExternalCallParameters();
                externalCallParameters.DocumentPath = documentPathP4;
                externalCallParameters.Pin = pinP4;
                // Xlong is always true for this action, so the helper receives the long-signature
                // mode.
                externalCallParameters.Xlong = true;
                externalCallParameters.MethodName = "SignDocumentP4";


                externalcallmethod = "SignDocumentP4";
                externalargumentexception = null;
                externalcallreturned = false;

                totwait = 0;

                while (!externalcallreturned && totwait < 121)
                {
                    Thread.Sleep(500);
                    totwait++;
                    if (totwait == 120)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SmartCard yöneticisinden cevap alınamadı!");
                    }
                }
                if (externalargumentexception == null)
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    return externalcallresult;
                }
                else
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    string t = externalargumentexception;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    throw new ArgumentException(t);
                }
            }

            WebRequest request;
            byte[] docBytes;
            try
            {
                // Errors are rewrapped into ArgumentException in the same way as in SignStamp,
                // using the inner exception's message when there is one.
                docBytes = KamuSM.ESXLongSign.SignDocumentP4(documentPathP4, pinP4);
            }
            catch (Exception e)
            {
                if (e.InnerException == null)
                {
                    LOGGER.Debug(e.Message.ToString());
                    System.Diagnostics.Process.GetCurrentProcess().Refresh();
                    throw new ArgumentException(e.Message.ToString());

                }
                else
                {
                    LOGGER.Debug(e.InnerException.ToString());
                    throw new ArgumentException(e.InnerException.Message.ToString());
                }

            }

            // Create POST data and convert it to a byte array. 

            try
            {
                // Same URL rule as in SignStamp: the path needs at least five '/'-separated
                // segments, and the fifth is passed as documentPath.
                request = WebRequest.Create(documentPathP4.Split('/')[0] + documentPathP4.Split('/')[1] + "//" + documentPathP4.Split('/')[2] + "/ESign/PostSigned.aspx?xlong=true&documentPath=" + documentPathP4.Split('/')[4]);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";
                String docB64 = Convert.ToBase64String(docBytes);
                byte[] docB64bytes = GetBytes(docB64);

                request.ContentLength = docB64bytes.Length;
                LOGGER.Debug("SignDocumentP4.GetRequestStream before");
                Stream writer = request.GetRequestStream();
                writer.Write(docB64bytes, 0, docB64bytes.Length);
                writer.Close();
                LOGGER.Debug("SignDocumentP4.GetRequestStream after");
                WebResponse response = request.GetResponse();
                response.Close();

            }
            catch (WebException wex)
            {
                WebResponse response = wex.Response;
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    String xmldata = reader.ReadToEnd();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmldata);
                    XmlNodeList faultNode = doc.GetElementsByTagName("faultstring");
                    if (faultNode != null && faultNode.Count > 0 && !string.IsNullOrEmpty(faultNode[0].InnerText))
                    {
                        LOGGER.Debug("SignDocumentP4 exception " + faultNode[0].InnerText);
                        throw new ArgumentException(faultNode[0].InnerText);
                    }
                }
                LOGGER.Debug("SignDocumentP4 exception" + wex.ToString());
                throw new ArgumentException(wex.Message);
            }

            return true;
        }


        /// <summary>
        /// Signs one document in the mode chosen by xlong and posts it. Unlike SignStamp and
        /// SignDocumentP4, it has no "testisalive" shortcut. The helper receives the xlong flag
        /// unchanged.
        /// </summary>
        [HttpGet]
        public bool SignDocument(string documentPath, string pin, bool xlong)
        {

            if (!CheckIsLocalCall(false)) return false;
            if (checkSysaRioTray())
            {
                int totwait = 0;
                while (!tryBeginExternalCall())
                {
                    Thread.Sleep(100);
                    totwait++;
                    if (totwait == 600)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                    }
                }

                externalCallParameters = new ExternalCallParameters();
                externalCallParameters.DocumentPath = documentPath;
                externalCallParameters.Pin = pin;
                externalCallParameters.Xlong = xlong;
                externalCallParameters.MethodName = "SignDocument";


                externalcallmethod = "SignDocument";
                externalargumentexception = null;
                externalcallreturned = false;

                totwait = 0;

                while (!externalcallreturned && totwait < 121)
                {
                    Thread.Sleep(500);
                    totwait++;
                    if (totwait == 120)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SmartCard yöneticisinden cevap alınamadı!");
                    }
                }
                if (externalargumentexception == null)
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    return externalcallresult;
                }
                else
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    string t = externalargumentexception;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    throw new ArgumentException(t);
                }
            }

            WebRequest request;
            byte[] docBytes;
            // xlong true uses ESXLongSign.SignDocument; false uses BESSign.SignDocumentForKEP.
            // Only the xlong branch logs before rethrowing.
            if (xlong)
            {
                try
                {
                    docBytes = KamuSM.ESXLongSign.SignDocument(documentPath, pin);
                }
                catch (Exception e)
                {
                    if (e.InnerException == null)
                    {
                        LOGGER.Debug(e.Message.ToString());
                        System.Diagnostics.Process.GetCurrentProcess().Refresh();
                        throw new ArgumentException(e.Message.ToString());

                    }
                    else
                    {
                        LOGGER.Debug(e.InnerException.ToString());
                        throw new ArgumentException(e.InnerException.Message.ToString());
                    }

                }
			}
            else
            {
                try
                {
                    docBytes = KamuSM.BESSign.SignDocumentForKEP(documentPath, pin);
                }
                catch (Exception e)
                {
                    if (e.InnerException == null)
                    {
                        throw new ArgumentException(e.Message.ToString());

                    }
                    else
                    {
                        throw new ArgumentException(e.InnerException.Message.ToString());
                    }

                }

            }



            try
            {
                // The xlong query value comes from bool.ToString, so it is "True" or "False" with
                // a capital letter, unlike the literal "true" in the other actions.
                request = WebRequest.Create(documentPath.Split('/')[0] + documentPath.Split('/')[1] + "//" + documentPath.Split('/')[2] + "/ESign/PostSigned.aspx?xlong=" + xlong.ToString() + "&documentPath=" + documentPath.Split('/')[4]);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";
                String docB64 = Convert.ToBase64String(docBytes);
                byte[] docB64bytes = GetBytes(docB64);

                request.ContentLength = docB64bytes.Length;
                LOGGER.Debug("SignDocument.GetRequestStream before");
                Stream writer = request.GetRequestStream();
                writer.Write(docB64bytes, 0, docB64bytes.Length);
                writer.Close();
                LOGGER.Debug("SignDocument.GetRequestStream after");
                WebResponse response = request.GetResponse();
                response.Close();
            }
            catch (WebException wex)
            {
                WebResponse response = wex.Response;
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    String xmldata = reader.ReadToEnd();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmldata);
                    XmlNodeList faultNode = doc.GetElementsByTagName("faultstring");
                    if (faultNode != null && faultNode.Count > 0 && !string.IsNullOrEmpty(faultNode[0].InnerText))
                    {
                        LOGGER.Debug("SignDocument exception " + faultNode[0].InnerText);
                        throw new ArgumentException(faultNode[0].InnerText);
                    }
                }
                LOGGER.Debug("SignDocument exception" + wex.ToString());
                throw new ArgumentException(wex.Message);
            }

            return true;
        }

        /// <summary>
        /// Prepares the certificate before signing. With the helper enabled, it sends only the
        /// xlong flag and the timestamp text, with empty path and PIN. Otherwise it does nothing
        /// for xlong false and returns true. For xlong true, it decodes the timestamp text, splits
        /// it and passes it to ESXLongSign.InitializeCert.
        /// </summary>
        [HttpGet]
        public bool InitiliazeCert(String timeStamp, bool xlong)
        {
            if (!CheckIsLocalCall(false)) return false;
            try
            {
                if (checkSysaRioTray())
                {
                    int totwait = 0;
                    while (!tryBeginExternalCall())
                    {
                        Thread.Sleep(100);
                        totwait++;
                        if (totwait == 600)
                        {
                            waitforexternalcall = false;
                            throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                        }
                    }

                    externalCallParameters = new ExternalCallParameters();
                    // Empty strings rather than null, so the helper gets defined values for fields
                    // this job does not use.
                    externalCallParameters.DocumentPath = "";
                    externalCallParameters.Pin = "";
                    externalCallParameters.Xlong = xlong;
                    externalCallParameters.MethodName = "InitiliazeCert";
                    externalCallParameters.TimeStamp = timeStamp;

                    externalcallmethod = "InitiliazeCert";
                    externalargumentexception = null;
                    externalcallreturned = false;

                    totwait = 0;

                    while (!externalcallreturned && totwait < 121)
                    {
                        Thread.Sleep(500);
                        totwait++;
                        if (totwait == 120)
                        {
                            waitforexternalcall = false;
                            throw new ArgumentException("Sertifika yüklenemedi!");
                        }
                    }
                    if (externalargumentexception == null)
                    {
                        waitforexternalcall = false;
                        externalcallmethod = null;
                        externalargumentexception = null;
                        externalcallreturned = false;
                        return externalcallresult;
                    }
                    else
                    {
                        waitforexternalcall = false;
                        externalcallmethod = null;
                        string t = externalargumentexception;
                        externalargumentexception = null;
                        externalcallreturned = false;
                        // Unlike the other actions, the helper's error text comes back as a plain
                        // Exception here, not as an ArgumentException.
                        throw new Exception(t);
                    }
                }

                // BES mode needs no certificate setup in this process, so the timestamp text is
                // ignored.
                if (!xlong)
                {
                    return true;
                }

                // The second marker here is "ees%", not the "e*e*s" that SignStamp decodes to "&";
                // "ees*" still becomes "+".
                timeStamp = timeStamp.Replace("ees*", "+"); timeStamp = timeStamp.Replace("ees%", "&");
                // Splits on the literal, case-sensitive word "timestamp". For example,
                // "urlAtimestampurlB" gives { "urlA", "urlB" }. A text without the word gives a
                // one-element array, and a text that ends with the word gives a trailing empty
                // element.
                String[] tse = timeStamp.Split(new string[] { "timestamp" }, StringSplitOptions.None).ToArray();
                KamuSM.ESXLongSign.InitializeCert(tse);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Downloads the signed document from documentPath with WebClient and returns the library's
        /// validation report, reshaped for display in an HTML page.
        /// </summary>
        [HttpGet]
        public string ValidateSignature(string documentPath)
        {
            if (!CheckIsLocalCall(false)) return null;
            try
            {
                WebClient client = new WebClient();
                byte[] document = client.DownloadData(documentPath);
                // Newlines become "</br>", tabs become "&nbsp" and carriage returns are dropped.
                // For example, "ok\r\n\tx" gives "ok</br>&nbspx". The "\r" is removed last, so a
                // "\r\n" pair leaves exactly one "</br>".
                return KamuSM.ESXLongSign.ValidateSignature(document).Replace("\n", "</br>").Replace("\t", "&nbsp").Replace("\r", "");
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Signs several comma-separated documents with ESXLongSign.SignDocumentP4 and the same
        /// PIN. It either hands the whole list to the helper or signs and uploads each document in
        /// turn in this process.
        /// </summary>
        [HttpGet]
        public bool MultiDocumentSignP4(string mdocumentPathsP4, string mpinP4)
        {
            if (!CheckIsLocalCall(false)) return false;

            if (checkSysaRioTray())
            {
                int totwait = 0;
                while (!tryBeginExternalCall())
                {
                    Thread.Sleep(100);
                    totwait++;
                    if (totwait == 600)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                    }
                }


                externalCallParameters = new ExternalCallParameters();
                // Commas are replaced with "+++" for the helper. For example, "a,b" becomes
                // "a+++b".
                externalCallParameters.DocumentPath = mdocumentPathsP4.Replace(",", "+++");
                externalCallParameters.Pin = mpinP4;
                externalCallParameters.Xlong = true;
                externalCallParameters.MethodName = "MultiDocumentSignP4";
                externalCallParameters.TimeStamp = "";

                externalcallmethod = "MultiDocumentSignP4";
                externalargumentexception = null;
                externalcallreturned = false;

                totwait = 0;

                // A longer wait for batches: 1210 polls of 500 ms, about 605 s, before the timeout
                // exception.
                while (!externalcallreturned && totwait < 1210)
                {
                    Thread.Sleep(500);
                    totwait++;
                    if (totwait == 1210)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SmartCard yöneticisinden cevap alınamadı!");
                    }
                }
                if (externalargumentexception == null)
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    return externalcallresult;
                }
                else
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    string t = externalargumentexception;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    throw new ArgumentException(t);
                }
            }

            // Documents are handled one at a time in list order. The first failure throws and ends
            // the action, and documents already uploaded stay uploaded.
            foreach (string ddPath in mdocumentPathsP4.Split(','))
            {
                WebRequest request;
                byte[] docBytes;
                try
                {
                    // This path does not call Process.Refresh before rethrowing; the message rule
                    // is otherwise the same as in the single-document actions.
                    docBytes = KamuSM.ESXLongSign.SignDocumentP4(ddPath, mpinP4);

                }
                catch (Exception e)
                {
                    if (e.InnerException == null)
                    {
                        LOGGER.Debug(e.Message.ToString());
                        throw new ArgumentException(e.Message.ToString());
                    }
                    else
                    {
                        LOGGER.Debug(e.InnerException.ToString());
                        throw new ArgumentException(e.InnerException.Message.ToString());
                    }

                }


                try
                {
                    // Each path in the list is split on its own, so every entry needs at least
                    // five '/'-separated segments.
                    request = WebRequest.Create(ddPath.Split('/')[0] + ddPath.Split('/')[1] + "//" + ddPath.Split('/')[2] + "/ESign/PostSigned.aspx?xlong=true&documentPath=" + ddPath.Split('/')[4]);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Method = "POST";
                    String docB64 = Convert.ToBase64String(docBytes);
                    byte[] docB64bytes = GetBytes(docB64);

                    request.ContentLength = docB64bytes.Length;
                    LOGGER.Debug("MultiSignDocumentP4.GetRequestStream before");
                    Stream writer = request.GetRequestStream();
                    writer.Write(docB64bytes, 0, docB64bytes.Length);
                    writer.Close();
                    LOGGER.Debug("MultiSignDocumentP4.GetRequestStream after");
                    WebResponse response = request.GetResponse();
                    response.Close();
                }
                catch (WebException wex)
                {
                    WebResponse response = wex.Response;
                    using (Stream stream = response.GetResponseStream())
                    {
                        StreamReader reader = new StreamReader(stream);
                        String xmldata = reader.ReadToEnd();
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmldata);
                        XmlNodeList faultNode = doc.GetElementsByTagName("faultstring");
                        if (faultNode != null && faultNode.Count > 0 && !string.IsNullOrEmpty(faultNode[0].InnerText))
                        {
                            LOGGER.Debug("MultSignDocumentP4 exception " + faultNode[0].InnerText);
                            throw new ArgumentException(faultNode[0].InnerText);
                        }
                    }
                    LOGGER.Debug("MultiSignDocumentP4 exception" + wex.ToString());
                    throw new ArgumentException(wex.Message);
                }
            }
            return true;
        }
        /// <summary>
        /// Batch form of SignDocument. Paths are comma-separated, share one PIN and one mode, and
        /// the helper wait is the same long one as in MultiDocumentSignP4.
        /// </summary>
        [HttpGet]
        public bool MultiDocumentSign(string mdocumentPaths, string mpin, bool mxlong)
        {

            if (!CheckIsLocalCall(false)) return false;
            if (checkSysaRioTray())
            {
                int totwait = 0;
                while (!tryBeginExternalCall())
                {
                    Thread.Sleep(100);
                    totwait++;
                    if (totwait == 600)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                    }
                }


                externalCallParameters = new ExternalCallParameters();
                externalCallParameters.DocumentPath = mdocumentPaths.Replace(",", "+++");
                externalCallParameters.Pin = mpin;
                externalCallParameters.Xlong = mxlong;
                externalCallParameters.MethodName = "MultiDocumentSign";
                externalCallParameters.TimeStamp = "";

                externalcallmethod = "MultiDocumentSign";
                externalargumentexception = null;
                externalcallreturned = false;

                totwait = 0;

                while (!externalcallreturned && totwait < 1210)
                {
                    Thread.Sleep(500);
                    totwait++;
                    if (totwait == 1210)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SmartCard yöneticisinden cevap alınamadı!");
                    }
                }
                if (externalargumentexception == null)
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    return externalcallresult;
                }
                else
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    string t = externalargumentexception;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    throw new ArgumentException(t);
                }
            }

            foreach (string ddPath in mdocumentPaths.Split(','))
            {
                WebRequest request;
                byte[] docBytes;
                // In BES mode this batch uses BESSign.SignDocument, while the single SignDocument
                // action uses SignDocumentForKEP.
                if (mxlong)
                {
                    try
                    {
                        docBytes = KamuSM.ESXLongSign.SignDocument(ddPath, mpin);

                    }
                    catch (Exception e)
                    {
                        if (e.InnerException == null)
                        {
                            LOGGER.Debug(e.Message.ToString());
                            throw new ArgumentException(e.Message.ToString());
                        }
                        else
                        {
                            LOGGER.Debug(e.InnerException.ToString());
                            throw new ArgumentException(e.InnerException.Message.ToString());
                        }

                    }
                }
                else
                {
                    try
                    {
                        docBytes = KamuSM.BESSign.SignDocument(ddPath, mpin);
                    }
                    catch (Exception e)
                    {
                        if (e.InnerException == null)
                        {
                            throw new ArgumentException(e.Message.ToString());
                        }
                        else
                        {
                            throw new ArgumentException(e.InnerException.Message.ToString());
                        }

                    }
                }
                try
                {
                    // As in SignDocument, xlong in the query is "True" or "False" from
                    // bool.ToString.
                    request = WebRequest.Create(ddPath.Split('/')[0] + ddPath.Split('/')[1] + "//" + ddPath.Split('/')[2] + "/ESign/PostSigned.aspx?xlong=" + mxlong.ToString() + "&documentPath=" + ddPath.Split('/')[4]);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Method = "POST";
                    String docB64 = Convert.ToBase64String(docBytes);
                    byte[] docB64bytes = GetBytes(docB64);

                    request.ContentLength = docB64bytes.Length;
                    LOGGER.Debug("SignDocument.GetRequestStream before");
                    Stream writer = request.GetRequestStream();
                    writer.Write(docB64bytes, 0, docB64bytes.Length);
                    writer.Close();
                    LOGGER.Debug("SignDocument.GetRequestStream after");
                    WebResponse response = request.GetResponse();
                    response.Close();
                }
                catch (WebException wex)
                {
                    WebResponse response = wex.Response;
                    using (Stream stream = response.GetResponseStream())
                    {
                        StreamReader reader = new StreamReader(stream);
                        String xmldata = reader.ReadToEnd();
                        XmlDocument doc = new XmlDocument();
                        doc.LoadXml(xmldata);
                        XmlNodeList faultNode = doc.GetElementsByTagName("faultstring");
                        if (faultNode != null && faultNode.Count > 0 && !string.IsNullOrEmpty(faultNode[0].InnerText))
                        {
                            LOGGER.Debug("MultiDocumentSign exception " + faultNode[0].InnerText);
                            throw new ArgumentException(faultNode[0].InnerText);
                        }
                    }
                    LOGGER.Debug("MultiDocumentSign exception" + wex.ToString());
                    throw new ArgumentException(wex.Message);
                }
            }
            return true;
        }
        /// <summary>
        /// Signs a single document path in BES mode. Despite the parameter name, the path is not
        /// split on commas. The helper receives Xlong false.
        /// </summary>
        [HttpGet]
        public bool BESSinger(string besdocumentPaths, string bespin)
        {
            if (!CheckIsLocalCall(false)) return false;
            if (checkSysaRioTray())
            {
                int totwait = 0;
                while (!tryBeginExternalCall())
                {
                    Thread.Sleep(100);
                    totwait++;
                    if (totwait == 600)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SysaRio trayden cevap alın" + "amadı");
                    }
                }

                externalCallParameters = new ExternalCallParameters();
                // The path goes to the helper as received, with no comma replacement.
                externalCallParameters.DocumentPath = besdocumentPaths;
                externalCallParameters.Pin = bespin;
                externalCallParameters.Xlong = false;
                externalCallParameters.MethodName = "BESSinger";


                externalcallmethod = "BESSinger";
                externalargumentexception = null;
                externalcallreturned = false;

                totwait = 0;

                while (!externalcallreturned && totwait < 121)
                {
                    Thread.Sleep(500);
                    totwait++;
                    if (totwait == 120)
                    {
                        waitforexternalcall = false;
                        throw new ArgumentException("SmartCard yöneticisinden cevap alınamadı!");
                    }
                }
                if (externalargumentexception == null)
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    return externalcallresult;
                }
                else
                {
                    waitforexternalcall = false;
                    externalcallmethod = null;
                    string t = externalargumentexception;
                    externalargumentexception = null;
                    externalcallreturned = false;
                    throw new ArgumentException(t);
                }
            }


            bool forKep = true;
            // The substring check is case-sensitive and looks at the whole path. For example,
            // ".../testdoc" contains "test", so it uses BESSign.SignDocument, while ".../doc1"
            // uses SignDocumentForKEP.
            if (besdocumentPaths.Contains("test")) forKep = false;
            WebRequest request;
            byte[] docBytes;
            try
            {
                docBytes = forKep ? KamuSM.BESSign.SignDocumentForKEP(besdocumentPaths, bespin) : KamuSM.BESSign.SignDocument(besdocumentPaths, bespin);
            }
            catch (Exception e)
            {
                if (e.InnerException == null)
                {
                    throw new ArgumentException(e.Message.ToString());
                }
                else
                {
                    throw new ArgumentException(e.InnerException.Message.ToString());
                }

            }
            try
            {
                // The query says xlong=true even though this action signs in BES mode; the path
                // still needs five segments, as in the other actions.
                request = WebRequest.Create(besdocumentPaths.Split('/')[0] + besdocumentPaths.Split('/')[1] + "//" + besdocumentPaths.Split('/')[2] + "/ESign/PostSigned.aspx?xlong=true&documentPath=" + besdocumentPaths.Split('/')[4]);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";
                String docB64 = Convert.ToBase64String(docBytes);
                byte[] docB64bytes = GetBytes(docB64);

                request.ContentLength = docB64bytes.Length;
                LOGGER.Debug("SignDocument.GetRequestStream before");
                Stream writer = request.GetRequestStream();
                writer.Write(docB64bytes, 0, docB64bytes.Length);
                writer.Close();
                LOGGER.Debug("SignDocument.GetRequestStream after");
                WebResponse response = request.GetResponse();
                response.Close();
            }
            catch (WebException wex)
            {
                WebResponse response = wex.Response;
                using (Stream stream = response.GetResponseStream())
                {
                    StreamReader reader = new StreamReader(stream);
                    String xmldata = reader.ReadToEnd();
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xmldata);
                    XmlNodeList faultNode = doc.GetElementsByTagName("faultstring");
                    if (faultNode != null && faultNode.Count > 0 && !string.IsNullOrEmpty(faultNode[0].InnerText))
                    {
                        LOGGER.Debug("SignDocument exception " + faultNode[0].InnerText);
                        throw new ArgumentException(faultNode[0].InnerText);
                    }
                }
                LOGGER.Debug("SignDocument exception" + wex.ToString());
                throw new ArgumentException(wex.Message);
            }

            return true;
        }

#endregion methods
    }

}
