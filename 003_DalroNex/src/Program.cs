/*
 * Runs as a windowless Windows Forms process that polls a signing server on a timer, carries out
 * the operation the server asks for, uploads any signed bytes and reports the outcome back. At
 * startup the application context configures logging, kills other processes with the same name,
 * reads the Interval, signserver and configPin settings, and starts a repeating timer whose
 * Elapsed handler is Run. Run fetches CheckExternalCallExits, splits the JSON-like reply into a
 * ServiceReturnParameters object and dispatches on its MethodName to one operation method. Each
 * operation sets the shared processing flag, signs through the ESXLongSign or BESSign classes, and
 * posts the Base64 of the result to PostSigned.aspx on the host named in the document path. Every
 * shown return path then passes the shared setExternalParameter to CallSetExternal, which reports
 * to SetExternalCallResult and clears processing so later ticks can dispatch again.
 */
using System;
using System.Reflection;
using System.IO;
using System.Configuration;
using System.Windows.Forms;
using System.Diagnostics;
using System.Timers;
using System.IO.Pipes;
using System.Net;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Serialization;
using System.Linq;
using log4net;
using DalroNex.Classes;

namespace DalroNex
{
    /// <summary>
    /// All state is static because the timer callback and every operation method it dispatches to
    /// are static and share the same fields.
    /// </summary>
    static class Program
    { 
        /// <summary>
        /// Logger named after the declaring type, Program, so its level and appenders come from the
        /// log4net XML loaded in the context constructor.
        /// </summary>
        private static ILog LOGGER = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Base address from the signserver setting; operation names such as CheckExternalCallExits
        /// are appended with no separator, so the setting must already end with the one the server
        /// needs.
        /// </summary>
        public static string signServer;
        /// <summary>
        /// Filled from the configPin setting when the context starts.
        /// </summary>
        public static string configPin;
        /// <summary>
        /// Repeating timer created in the context constructor; its Elapsed event drives Run.
        /// </summary>
        private static System.Timers.Timer aTimer;
        /// <summary>
        /// Timer period in milliseconds from the Interval setting; a missing setting converts to 0,
        /// which the System.Timers.Timer constructor rejects with an ArgumentException.
        /// </summary>
        public static double pollInterval = 0;
        public static bool signed = false;
        /// <summary>
        /// Busy flag: each operation sets it to true on entry, and it is set back to false only by
        /// CallSetExternal and by Run's WebException handler, so Run skips ticks in between.
        /// </summary>
        public static bool processing = false;
        private static string issysariothnclientserviceexist = null;
        /// <summary>
        /// Report object shared by the operation methods; each one replaces it with a new instance
        /// and fills ExternalMethod, Error and Result before passing it to CallSetExternal.
        /// </summary>
        public static SetExternalParameters setExternalParameter = null;
        /// <summary>
        /// Passed to Application.Run in place of a main form, so the process keeps a message loop
        /// with no window while the timer does the work.
        /// </summary>
        public class MyCustomApplicationContext : ApplicationContext
        {

            /// <summary>
            /// Work happens in the constructor, which runs before Application.Run starts the
            /// message loop, so the timer is already running when the loop begins.
            /// </summary>
            public MyCustomApplicationContext()
            {
                // Logging is configured first, from a fixed XML path, so the messages logged below
                // are written.
                log4net.Config.XmlConfigurator.Configure(new FileInfo(@"C:\EESServiceHost\Projects\KamuSM\KamuSM\log4net.xml"));

                // Own process id, used below so the kill loop spares this instance.
                int currentProccessId = Process.GetCurrentProcess().Id;

                LOGGER.Debug("SYSARIO TRay CheckExternalCallExits exception " + currentProccessId);

                // Every other process named DalroNex is killed and waited for, so only one
                // instance polls the server; any exception from Kill or WaitForExit, such as for a
                // process that has already exited, is swallowed and startup goes on.
                foreach (Process x in Process.GetProcessesByName(@"DalroNex"))
                {
                    try
                    {
                        if (x.Id != currentProccessId)
                        {
                            x.Kill();
                            x.WaitForExit();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                 
                pollInterval = Convert.ToDouble(ConfigurationManager.AppSettings["Interval"]);
                signServer = Convert.ToString(ConfigurationManager.AppSettings["signserver"]);
                configPin = Convert.ToString(ConfigurationManager.AppSettings["configPin"]);

                // AutoReset true makes Elapsed fire every pollInterval milliseconds; with no
                // SynchronizingObject set, Run runs on thread-pool threads, not the UI thread.
                aTimer = new System.Timers.Timer(pollInterval);
                aTimer.AutoReset = true;
                aTimer.Elapsed += Run;
                aTimer.Start();
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Standard WinForms startup; these two calls must come before any window or context is
            // created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Blocks until the application exits; the context constructor has already started the
            // polling timer by then.
            Application.Run(new MyCustomApplicationContext());
        }

        /// <summary>
        /// Timer callback: asks the server for a pending operation, parses the reply by string
        /// surgery and calls at most one operation method per tick.
        /// </summary>
        private static void Run(Object source, ElapsedEventArgs e)
        {
            // While an earlier operation has not yet reported back through CallSetExternal, this
            // tick does nothing.
            if (processing) return;

            try
            {
                // ReadLine drops line breaks, so a reply spread over several lines is joined into
                // one string here.
                string returnAllValues = "";
                WebRequest request = WebRequest.Create(signServer + "CheckExternalCallExits");
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "GET";
                StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream());
                while (!sr.EndOfStream)
                    returnAllValues = returnAllValues + sr.ReadLine();
                sr.Close();

                string returnString = returnAllValues;
                // Quotes and braces are removed and the rest is split on commas, so
                // {"MethodName":"SignDocument","Pin":"1234","Xlong":true} becomes
                // MethodName:SignDocument, Pin:1234 and Xlong:true; a value holding a comma would
                // be cut into two entries.
                returnAllValues = returnAllValues.Replace("\"", "");
                returnAllValues = returnAllValues.Replace("{", "");
                returnAllValues = returnAllValues.Replace("}", "");
                string[] returnArray = returnAllValues.Split(',');

                // Fields the reply does not mention keep whatever defaults ServiceReturnParameters
                // gives them.
                ServiceReturnParameters serviceReturnParameter = new ServiceReturnParameters();

                // Each entry is matched by substring anywhere in it, and the first test that
                // matches wins, so DocumentPath is tried before Pin and the rest.
                for (int i = 0; i < returnArray.Length; i++)
                {
                    if (returnArray[i].IndexOf("DocumentPath") != -1 && returnArray[i].Length > 17)
                        serviceReturnParameter.DocumentPath = returnArray[i].Substring(13, returnArray[i].Length - 13);
                    else
                        if (returnArray[i].IndexOf("Pin") != -1) serviceReturnParameter.Pin = returnArray[i].Split(':')[1];
                        else
                            if (returnArray[i].IndexOf("TimeStamp") != -1) serviceReturnParameter.TimeStamp = returnArray[i].Split(new[] { ':' }, 2)[1];
                            else
                                if (returnArray[i].IndexOf("Xlong") != -1) serviceReturnParameter.Xlong = Convert.ToBoolean(returnArray[i].Split(':')[1]);
                                else
                                    if (returnArray[i].IndexOf("MethodName") != -1) serviceReturnParameter.MethodName = returnArray[i].Split(':')[1];
                                    else
                                        if (returnArray[i].IndexOf("ReturnValue") != -1) serviceReturnParameter.ReturnValue = Convert.ToBoolean(returnArray[i].Split(':')[1]);
                }

                // Dispatch is by exact, case-sensitive MethodName; an unknown name leaves the tick
                // with no operation and no report, and processing is rechecked on every branch.
                if (!processing && serviceReturnParameter.MethodName.Equals("SignDocument"))
                {
                    // Xlong chooses between the long-term and BES signing paths inside
                    // SignDocument.
                    SignDocument(serviceReturnParameter.DocumentPath, serviceReturnParameter.Pin, serviceReturnParameter.Xlong);
                }
                else
                    if (!processing && serviceReturnParameter.MethodName.Equals("InitiliazeCert"))
                    {
                        // Only the TimeStamp and Xlong fields are used for certificate setup.
                        InitiliazeCert(serviceReturnParameter.TimeStamp, serviceReturnParameter.Xlong);
                    }
                    else
                        if (!processing && serviceReturnParameter.MethodName.Equals("MultiDocumentSign"))
                        {
                            // DocumentPath here can hold several paths joined by +++.
                            MultiDocumentSign(serviceReturnParameter.DocumentPath, serviceReturnParameter.Pin, serviceReturnParameter.Xlong);
                        }
                        else
                            if (!processing && serviceReturnParameter.MethodName.Equals("BESSinger"))
                            {
                                // BESSinger receives no Xlong; it picks its own signing path from
                                // the document path.
                                BESSinger(serviceReturnParameter.DocumentPath, serviceReturnParameter.Pin);
                            }
                            else
                                if (!processing && serviceReturnParameter.MethodName.Equals("SignDocumentP4"))
                                {
                                    // The P4 variants are always called with xlong true, whatever
                                    // the reply's Xlong says.
                                    SignDocumentP4(serviceReturnParameter.DocumentPath, serviceReturnParameter.Pin, true);
                                }
                                else
                                    if (!processing && serviceReturnParameter.MethodName.Equals("MultiDocumentSignP4"))
                                    {
                                        // Same as the single P4 call, over a +++ separated list of
                                        // paths.
                                        MultiDocumentSignP4(serviceReturnParameter.DocumentPath, serviceReturnParameter.Pin, true);
                                    }
                                    else
                                        if (!processing && serviceReturnParameter.MethodName.Equals("SignStamp"))
                                        {
                                            // TimeStamp is passed as SignStamp's first argument,
                                            // the timestamp element text.
                                            SignStamp(serviceReturnParameter.TimeStamp, serviceReturnParameter.DocumentPath, serviceReturnParameter.Pin);
                                        }


            }
            catch (WebException exw)
            {
                // The flag is cleared first so that, whatever happens below, the next tick can
                // poll again.
                processing = false;
                // The error body is loaded as XML and searched for a faultstring element, the
                // field that carries a SOAP fault's message.
                WebResponse errorResponse = exw.Response;
                using (Stream response = errorResponse.GetResponseStream())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(response);
                        string soapResponse = reader.ReadToEnd();
                        XmlDocument exesp = new XmlDocument();
                        // With no resolver, LoadXml does not fetch external DTDs or entities named
                        // in the error body.
                        exesp.XmlResolver = null;
                        exesp.LoadXml(soapResponse);
                        XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                        if (nodeList != null && nodeList.Count > 0
                            && !string.IsNullOrEmpty(nodeList[0].InnerText))
                        {
                            LOGGER.Debug("CheckExternalCallExits exception " + nodeList[0].InnerText);
                            // A faultstring is logged and then rethrown as an ArgumentException,
                            // which leaves Run through this handler.
                            throw new ArgumentException(nodeList[0].InnerText);
                        }
                    }
                    finally
                    {
                        if (response != null)
                            response.Dispose();
                    }
                }
                // Reached only when the body loaded as XML but had no non-empty faultstring.
                LOGGER.Debug("CheckExternalCallExits exception" + exw.InnerException.ToString());
            }
        }

        /// <summary>
        /// Reports one operation's outcome to the server's SetExternalCallResult and always clears
        /// processing, whether the report succeeds or fails.
        /// </summary>
        public static void CallSetExternal(SetExternalParameters setExternalParameter)
        {
            try
            {
                string empty = "";

                // Values go into the query string as they are: a bool Result becomes True or False
                // and a null Error becomes empty, so a success gives
                // ...SetExternalCallResult?externalMethod=SignDocument&result=True&eError=.
                WebRequest request = WebRequest.Create(signServer + "SetExternalCallResult?externalMethod=" + setExternalParameter.ExternalMethod + "&result=" + setExternalParameter.Result + "&eError=" + setExternalParameter.Error);
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "GET";
                // The reply body is read to its end and discarded; only the absence of an
                // exception counts.
                StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream());
                while (!sr.EndOfStream)
                    empty = empty + sr.ReadLine();
                sr.Close();

                // Processing is cleared only after the server has taken the report.
                processing = false;
            }
            catch (Exception exz)
            {
                // A failed report also clears processing, so one lost report does not stop later
                // polls; the error is only logged.
                processing = false;
                LOGGER.Debug("CheckExternalCallExits exception " + exz.StackTrace + " " + exz.Message);
            }
        }

        /// <summary>
        /// Prepares the long-term signing certificate state from timestamp settings sent by the
        /// server and reports InitiliazeCert with the result.
        /// </summary>
        public static bool InitiliazeCert(string timeStamp, bool xlong)
        {
            // Set before any work so Run will not start a second operation during this one.
            processing = true;
            try
            {
                setExternalParameter = new SetExternalParameters();
                // Without xlong nothing is initialised and success is reported at once.
                if (!xlong)
                {
                    setExternalParameter.ExternalMethod = "InitiliazeCert";
                    setExternalParameter.Result = true;
                    CallSetExternal(setExternalParameter);
                    return true;
                }
                //timestamp param
                timeStamp = timeStamp.Replace("ees*", "+");
                timeStamp = timeStamp.Replace("ees%", "&");

                // The text is cut at each literal timestamp, so aaatimestampbbb gives the two
                // elements aaa and bbb, which go to InitializeCert in that order.
                string[] elements = timeStamp.Split(new string[] { "timestamp" }, StringSplitOptions.None).ToArray();
                KamuSM.ESXLongSign.InitializeCert(elements);

                setExternalParameter.ExternalMethod = "InitiliazeCert";
                setExternalParameter.Error = null;
                setExternalParameter.Result = true;
                CallSetExternal(setExternalParameter);

                return true;
            }
            catch (Exception exrr)
            {
                // Any exception from the steps above is logged and reported as a failure with its
                // message.
                LOGGER.Debug("SYSARIO TRay intcert exception message=" + exrr.Message + " exstack=" + exrr.StackTrace);

                setExternalParameter.ExternalMethod = "InitiliazeCert";
                setExternalParameter.Error = exrr.Message;
                setExternalParameter.Result = false;
                CallSetExternal(setExternalParameter);

                return false;
            }
        }

        /// <summary>
        /// Signs a document with a timestamp through ESXLongSign.SignStamp, uploads the signed
        /// bytes, then reports SignStamp; returns true only when both steps succeed.
        /// </summary>
        public static bool SignStamp(string tsElementsDescripted, string sdocumentPath, string spin)
        {
            // Set at once so Run skips further ticks until CallSetExternal clears it.
            processing = true;

            setExternalParameter = new SetExternalParameters();

            LOGGER.Debug("BEFORE " + tsElementsDescripted + "  " + sdocumentPath);

            // Here & arrives as e*e*s, not the ees% marker InitiliazeCert expects; + uses the same
            // ees* marker.
            tsElementsDescripted = tsElementsDescripted.Replace("ees*", "+");
            tsElementsDescripted = tsElementsDescripted.Replace("e*e*s", "&");

            LOGGER.Debug(tsElementsDescripted + "  " + sdocumentPath);

            // Stays unassigned if signing throws; that path returns before the upload.
            byte[] signedDocument;
            try
            {
                // Signing failures are reported with the inner exception's message when there is
                // one, otherwise with the exception's own message.
                signedDocument = KamuSM.ESXLongSign.SignStamp(tsElementsDescripted, sdocumentPath, spin);
            }
            catch (Exception exi)
            {
                if (exi.InnerException == null)
                {
                    LOGGER.Debug(exi.Message.ToString());

                    setExternalParameter.ExternalMethod = "SignStamp";
                    setExternalParameter.Error = exi.Message.ToString();
                    setExternalParameter.Result = false;
                    CallSetExternal(setExternalParameter);

                    return false;
                }
                else
                {
                    LOGGER.Debug(exi.InnerException.ToString());

                    setExternalParameter.ExternalMethod = "SignStamp";
                    setExternalParameter.Error = exi.InnerException.Message.ToString();
                    setExternalParameter.Result = false;
                    CallSetExternal(setExternalParameter);                  

                    return false;
                }
            }

            try
            {
                object[] urls = {sdocumentPath.Split('/')[0],
                        sdocumentPath.Split('/')[1],
                        "//",
                        sdocumentPath.Split('/')[2],
                        "/ESign/PostSigned.aspx?xlong=true&documentPath=",
                        sdocumentPath.Split('/')[4]
                                  };

                WebRequest request = WebRequest.Create(string.Concat(urls));
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";

                // The signed bytes travel as Base64 text in the request body.
                string str = Convert.ToBase64String(signedDocument);

                // GetBytes yields two bytes per character, so the body is the Base64 text as
                // UTF-16 code units and is twice the Base64 length.
                Byte[] byteotherData = GetBytes(str);

                // ContentLength has to be set before GetRequestStream opens the body stream.
                request.ContentLength = byteotherData.Length;
                LOGGER.Debug("SignStamp.GetRequestStream before");
                // The body stream is written and closed before GetResponse, which sends the
                // request and waits for the server.
                Stream newStream = request.GetRequestStream();

                // Send the data.
                newStream.Write(byteotherData, 0, byteotherData.Length);
                newStream.Close();
                LOGGER.Debug("SignStamp.GetRequestStream after");

                //response
                WebResponse response = request.GetResponse();
                // The response is closed unread; for an HTTP request, an error status reaches the
                // WebException handler below.
                response.Close();

            }
            catch (WebException exw)
            {
                // A SOAP faultstring in the error body becomes the reported error; otherwise the
                // WebException message is reported after the using block.
                WebResponse errorResponse = exw.Response;
                using (Stream response = errorResponse.GetResponseStream())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(response);
                        string soapResponse = reader.ReadToEnd();
                        XmlDocument exesp = new XmlDocument();
                        exesp.XmlResolver = null;
                        exesp.LoadXml(soapResponse);
                        XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                        // Only a non-empty faultstring takes this path; an empty or missing one
                        // falls through to the generic report below.
                        if (nodeList != null && nodeList.Count > 0
                            && !string.IsNullOrEmpty(nodeList[0].InnerText))
                        {
                            LOGGER.Debug("SignStamp exception " + nodeList[0].InnerText);

                            setExternalParameter.ExternalMethod = "SignStamp";
                            setExternalParameter.Error = nodeList[0].InnerText;
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                    finally
                    {
                        if (response != null)
                            response.Dispose();
                    }
                }
                // Reached when the error body had no usable faultstring; the failure is reported
                // with the exception's message.
                LOGGER.Debug("SignStamp exception" + exw.ToString());
                setExternalParameter.ExternalMethod = "SignStamp";
                setExternalParameter.Error = exw.Message;
                setExternalParameter.Result = false;
                CallSetExternal(setExternalParameter);
                return false;

            }

            // Success is reported with an empty error string, not null.
            setExternalParameter.ExternalMethod = "SignStamp";
            setExternalParameter.Error = "";
            setExternalParameter.Result = true;
            CallSetExternal(setExternalParameter);

            return true;
        }

        /// <summary>
        /// Long-term P4 signing of one document, then upload and report under SignDocumentP4; Run
        /// always passes xlong true.
        /// </summary>
        public static bool SignDocumentP4(string documentPath, string pin, bool xlong)
        {
            processing = true;

            byte[] signedDocument = null;
            setExternalParameter = new SetExternalParameters();


            // With xlong false no signing happens and signedDocument stays null for the upload
            // step.
            if (xlong == true)
            {
                try
                {
                    // As in SignStamp, the reported error is the inner exception's message when
                    // there is one.
                    signedDocument = KamuSM.ESXLongSign.SignDocumentP4(documentPath, pin);
                }
                catch (Exception exi)
                {
                    if (exi.InnerException == null)
                    {
                        LOGGER.Debug(exi.Message.ToString());

                        setExternalParameter.ExternalMethod = "SignDocumentP4";
                        setExternalParameter.Error = exi.Message.ToString();
                        setExternalParameter.Result = false;
                        CallSetExternal(setExternalParameter);

                        return false;
                    }
                    else
                    {
                        LOGGER.Debug(exi.InnerException.ToString());

                        setExternalParameter.ExternalMethod = "SignDocumentP4";
                        setExternalParameter.Error = exi.InnerException.Message.ToString();
                        setExternalParameter.Result = false;
                        CallSetExternal(setExternalParameter);

                        return false;
                    }
                }
            }

            try
            {
                // The bool is concatenated through its ToString, so the query reads xlong=True,
                // capitalised, unlike the literal xlong=true in SignStamp and BESSinger; host and
                // file name come from path segments 2 and 4 as in SignStamp.
                object[] urls = {documentPath.Split('/')[0],
                        documentPath.Split('/')[1],
                        "//",
                        documentPath.Split('/')[2],
                        "/ESign/PostSigned.aspx?xlong=",
                        xlong,
                        "&documentPath=",
                        documentPath.Split('/')[4]
                                  };

                WebRequest request = WebRequest.Create(string.Concat(urls));
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";

                // Base64 text is then expanded to two bytes per character by GetBytes, as in the
                // other uploads.
                string str = Convert.ToBase64String(signedDocument);

                Byte[] byteotherData = GetBytes(str);

                request.ContentLength = byteotherData.Length;
                LOGGER.Debug("SignDocumentP4.GetRequestStream before");
                Stream newStream = request.GetRequestStream();

                // Send the data.
                newStream.Write(byteotherData, 0, byteotherData.Length);
                newStream.Close();
                LOGGER.Debug("SignDocumentP4.GetRequestStream after");

                //response
                WebResponse response = request.GetResponse();
                response.Close();

            }
            catch (WebException exw)
            {
                // Same fault handling as SignStamp: a faultstring is reported if present,
                // otherwise the WebException message.
                WebResponse errorResponse = exw.Response;
                using (Stream response = errorResponse.GetResponseStream())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(response);
                        string soapResponse = reader.ReadToEnd();
                        XmlDocument exesp = new XmlDocument();
                        exesp.XmlResolver = null;
                        exesp.LoadXml(soapResponse);
                        XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                        if (nodeList != null && nodeList.Count > 0
                            && !string.IsNullOrEmpty(nodeList[0].InnerText))
                        {
                            LOGGER.Debug("SignDocumentP4 exception " + nodeList[0].InnerText);

                            setExternalParameter.ExternalMethod = "SignDocumentP4";
                            setExternalParameter.Error = nodeList[0].InnerText;
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                    finally
                    {
                        if (response != null)
                            response.Dispose();
                    }
                }
                LOGGER.Debug("SignDocumentP4 exception" + exw.ToString());
                setExternalParameter.ExternalMethod = "SignDocumentP4";
                setExternalParameter.Error = exw.Message;
                setExternalParameter.Result = false;
                CallSetExternal(setExternalParameter);
                return false;

            }

            // Reported only after the upload has returned without a WebException.
            setExternalParameter.ExternalMethod = "SignDocumentP4";
            setExternalParameter.Error = "";
            setExternalParameter.Result = true;
            CallSetExternal(setExternalParameter);

            return true;
        }

        /// <summary>
        /// Signs one document, choosing the long-term or BES path by xlong, uploads the result and
        /// reports SignDocument.
        /// </summary>
        public static bool SignDocument(string documentPath, string pin, bool xlong)
        {
            processing = true;

            byte[] signedDocument = null;
            setExternalParameter = new SetExternalParameters();


            // xlong true uses ESXLongSign.SignDocument; false uses BESSign.SignDocumentForKEP.
            if (xlong == true)
            {
                try
                {
                    // Failures on this path are logged before being reported.
                    signedDocument = KamuSM.ESXLongSign.SignDocument(documentPath, pin);
                }
                catch (Exception exi)
                {
                    if (exi.InnerException == null)
                    {
                        LOGGER.Debug(exi.Message.ToString());

                        setExternalParameter.ExternalMethod = "SignDocument";
                        setExternalParameter.Error = exi.Message.ToString();
                        setExternalParameter.Result = false;
                        CallSetExternal(setExternalParameter);

                        return false;
                    }
                    else
                    {
                        LOGGER.Debug(exi.InnerException.ToString());

                        setExternalParameter.ExternalMethod = "SignDocument";
                        setExternalParameter.Error = exi.InnerException.Message.ToString();
                        setExternalParameter.Result = false;
                        CallSetExternal(setExternalParameter);

                        return false;
                    }
                }

            }
            else
            {
                // The BES path reports failures the same way but writes nothing to the log.
                try
                {
                    signedDocument = KamuSM.BESSign.SignDocumentForKEP(documentPath, pin);
                }
                catch (Exception exi)
                {
                    if (exi.InnerException == null)
                    {
                        setExternalParameter.ExternalMethod = "SignDocument";
                        setExternalParameter.Error = exi.Message.ToString();
                        setExternalParameter.Result = false;
                        CallSetExternal(setExternalParameter);

                        return false;
                    }
                    else
                    {
                        setExternalParameter.ExternalMethod = "SignDocument";
                        setExternalParameter.Error = exi.InnerException.Message.ToString();
                        setExternalParameter.Result = false;
                        CallSetExternal(setExternalParameter);

                        return false;
                    }
                }
            }

            // The xlong value, True or False, is passed on in the upload query along with the file
            // name from segment 4.
            try
            {
                object[] urls = {documentPath.Split('/')[0],
                        documentPath.Split('/')[1],
                        "//",
                        documentPath.Split('/')[2],
                        "/ESign/PostSigned.aspx?xlong=",
                        xlong,
                        "&documentPath=",
                        documentPath.Split('/')[4]
                                  };

                WebRequest request = WebRequest.Create(string.Concat(urls));
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";

                string str = Convert.ToBase64String(signedDocument);

                Byte[] byteotherData = GetBytes(str);

                request.ContentLength = byteotherData.Length;
                LOGGER.Debug("SignDocument.GetRequestStream before");
                Stream newStream = request.GetRequestStream();

                // Send the data.
                newStream.Write(byteotherData, 0, byteotherData.Length);
                newStream.Close();
                LOGGER.Debug("SignDocument.GetRequestStream after");

                //response
                WebResponse response = request.GetResponse();
                response.Close();

            }
            catch (WebException exw)
            {
                WebResponse errorResponse = exw.Response;
                using (Stream response = errorResponse.GetResponseStream())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(response);
                        string soapResponse = reader.ReadToEnd();
                        XmlDocument exesp = new XmlDocument();
                        exesp.XmlResolver = null;
                        exesp.LoadXml(soapResponse);
                        XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                        if (nodeList != null && nodeList.Count > 0
                            && !string.IsNullOrEmpty(nodeList[0].InnerText))
                        {
                            LOGGER.Debug("SignDocument exception " + nodeList[0].InnerText);

                            setExternalParameter.ExternalMethod = "SignDocument";
                            setExternalParameter.Error = nodeList[0].InnerText;
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                    finally
                    {
                        if (response != null)
                            response.Dispose();
                    }
                }
                LOGGER.Debug("SignDocument exception" + exw.ToString());
                setExternalParameter.ExternalMethod = "SignDocument";
                setExternalParameter.Error = exw.Message;
                setExternalParameter.Result = false;
                CallSetExternal(setExternalParameter);
                return false;

            }

            // Success report; the upload above either returned normally or would have returned
            // false from its handler.
            setExternalParameter.ExternalMethod = "SignDocument";
            setExternalParameter.Error = "";
            setExternalParameter.Result = true;
            CallSetExternal(setExternalParameter);

            return true;
        }


        /// <summary>
        /// P4 signing over several documents, each signed and uploaded in turn, with one report for
        /// the whole batch.
        /// </summary>
        public static bool MultiDocumentSignP4(string mdocumentPaths, string mpin, bool mxlong)
        {
            processing = true;

            // rule :burdaFirstDocument+++mySecondDocument

            mdocumentPaths = mdocumentPaths.Replace("+++", ",");
            string[] documentPaths = mdocumentPaths.Split(',');
            setExternalParameter = new SetExternalParameters();


            // The first failure, in signing or upload, reports and returns false; documents
            // handled before it are not undone.
            for (int i = 0; i < documentPaths.Length; i++)
            {
                byte[] signedDocument = null;
                // With mxlong false nothing is signed and signedDocument stays null for the upload
                // of that document.
                if (mxlong == true)
                {
                    try
                    {
                        signedDocument = KamuSM.ESXLongSign.SignDocumentP4(documentPaths[i], mpin);
                    }
                    catch (Exception exi)
                    {
                        if (exi.InnerException == null)
                        {
                            LOGGER.Debug(exi.Message.ToString());
                            setExternalParameter.ExternalMethod = "MultiDocumentSignP4";
                            setExternalParameter.Error = exi.Message.ToString();
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                        else
                        {
                            LOGGER.Debug(exi.InnerException.ToString());

                            setExternalParameter.ExternalMethod = "MultiDocumentSignP4";
                            setExternalParameter.Error = exi.InnerException.Message.ToString();
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                }

                try
                {
                    // Each document's upload address is built from its own path, as in
                    // SignDocumentP4.
                    object[] urls = {documentPaths[i].Split('/')[0],
                        documentPaths[i].Split('/')[1],
                        "//",
                        documentPaths[i].Split('/')[2],
                        "/ESign/PostSigned.aspx?xlong=",
                        mxlong,
                        "&documentPath=",
                        documentPaths[i].Split('/')[4]
                                  };

                    WebRequest request = WebRequest.Create(string.Concat(urls));
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Method = "POST";

                    string str = Convert.ToBase64String(signedDocument);

                    Byte[] byteotherData = GetBytes(str);

                    request.ContentLength = byteotherData.Length;
                    LOGGER.Debug("MultiSignDocumentP4.GetRequestStream before");
                    Stream newStream = request.GetRequestStream();

                    // Send the data.
                    newStream.Write(byteotherData, 0, byteotherData.Length);
                    newStream.Close();
                    LOGGER.Debug("MultiSignDocumentP4.GetRequestStream after");

                    //response
                    WebResponse response = request.GetResponse();
                    response.Close();

                }
                catch (WebException exw)
                {
                    WebResponse errorResponse = exw.Response;
                    using (Stream response = errorResponse.GetResponseStream())
                    {
                        try
                        {
                            StreamReader reader = new StreamReader(response);
                            string soapResponse = reader.ReadToEnd();
                            XmlDocument exesp = new XmlDocument();
                            exesp.XmlResolver = null;
                            exesp.LoadXml(soapResponse);
                            XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                            if (nodeList != null && nodeList.Count > 0
                                && !string.IsNullOrEmpty(nodeList[0].InnerText))
                            {
                                LOGGER.Debug("MultiSignDocumentP4 exception " + nodeList[0].InnerText);

                                setExternalParameter.ExternalMethod = "MultiDocumentSignP4";
                                setExternalParameter.Error = nodeList[0].InnerText;
                                setExternalParameter.Result = false;
                                CallSetExternal(setExternalParameter);

                                return false;
                            }
                        }
                        finally
                        {
                            if (response != null)
                                response.Dispose();
                        }
                    }
                    LOGGER.Debug("MultiDocumentSignP4 exception" + exw.ToString());
                    setExternalParameter.ExternalMethod = "MultiDocumentSignP4";
                    setExternalParameter.Error = exw.Message;
                    setExternalParameter.Result = false;
                    CallSetExternal(setExternalParameter);
                    // Returning here skips the rest of the list, so only one failure report is
                    // sent per batch.
                    return false;

                }
            }

            // One success report after every document in the list has been signed and uploaded.
            setExternalParameter.ExternalMethod = "MultiDocumentSignP4";
            setExternalParameter.Error = "";
            setExternalParameter.Result = true;
            CallSetExternal(setExternalParameter);

            return true;
        }

        /// <summary>
        /// Batch form of SignDocument: splits the +++ list, signs and uploads each document in
        /// order, and stops at the first failure.
        /// </summary>
        public static bool MultiDocumentSign(string mdocumentPaths, string mpin, bool mxlong)
        {
            processing = true;

            // rule :burdaFirstDocument+++mySecondDocument

            mdocumentPaths = mdocumentPaths.Replace("+++", ",");
            // As in MultiDocumentSignP4, commas left after the replacement would also separate
            // paths.
            string[] documentPaths = mdocumentPaths.Split(',');
            setExternalParameter = new SetExternalParameters();


            for (int i = 0; i < documentPaths.Length; i++)
            {
                byte[] signedDocument = null;
                // mxlong true uses ESXLongSign.SignDocument per document.
                if (mxlong == true)
                {
                    try
                    {
                        signedDocument = KamuSM.ESXLongSign.SignDocument(documentPaths[i], mpin);
                    }
                    catch (Exception exi)
                    {
                        if (exi.InnerException == null)
                        {
                            LOGGER.Debug(exi.Message.ToString());
                            setExternalParameter.ExternalMethod = "MultiDocumentSign";
                            setExternalParameter.Error = exi.Message.ToString();
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                        else
                        {
                            LOGGER.Debug(exi.InnerException.ToString());

                            setExternalParameter.ExternalMethod = "MultiDocumentSign";
                            setExternalParameter.Error = exi.InnerException.Message.ToString();
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                }
                else
                {
                    try
                    {
                        // The BES path here calls BESSign.SignDocument, not the SignDocumentForKEP
                        // that single SignDocument uses.
                        signedDocument = KamuSM.BESSign.SignDocument(documentPaths[i], mpin);
                    }
                    catch (Exception exi)
                    {
                        if (exi.InnerException == null)
                        {
                            setExternalParameter.ExternalMethod = "MultiDocumentSign";
                            setExternalParameter.Error = exi.Message.ToString();
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                        else
                        {
                            setExternalParameter.ExternalMethod = "MultiDocumentSign";
                            setExternalParameter.Error = exi.InnerException.Message.ToString();
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                }

                // Upload step per document; a WebException ends the whole batch with a failure
                // report.
                try
                {
                    object[] urls = {documentPaths[i].Split('/')[0],
                        documentPaths[i].Split('/')[1],
                        "//",
                        documentPaths[i].Split('/')[2],
                        "/ESign/PostSigned.aspx?xlong=",
                        mxlong,
                        "&documentPath=",
                        documentPaths[i].Split('/')[4]
                                  };

                    WebRequest request = WebRequest.Create(string.Concat(urls));
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.Method = "POST";

                    // Same Base64 then UTF-16 body as the other uploads.
                    string str = Convert.ToBase64String(signedDocument);

                    Byte[] byteotherData = GetBytes(str);

                    request.ContentLength = byteotherData.Length;
                    LOGGER.Debug("SignDocument.GetRequestStream before");
                    Stream newStream = request.GetRequestStream();

                    // Send the data.
                    newStream.Write(byteotherData, 0, byteotherData.Length);
                    newStream.Close();
                    LOGGER.Debug("SignDocument.GetRequestStream after");

                    //response
                    WebResponse response = request.GetResponse();
                    response.Close();

                }
                catch (WebException exw)
                {
                    WebResponse errorResponse = exw.Response;
                    using (Stream response = errorResponse.GetResponseStream())
                    {
                        try
                        {
                            StreamReader reader = new StreamReader(response);
                            string soapResponse = reader.ReadToEnd();
                            XmlDocument exesp = new XmlDocument();
                            exesp.XmlResolver = null;
                            exesp.LoadXml(soapResponse);
                            XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                            if (nodeList != null && nodeList.Count > 0
                                && !string.IsNullOrEmpty(nodeList[0].InnerText))
                            {
                                LOGGER.Debug("SignDocument exception " + nodeList[0].InnerText);

                                setExternalParameter.ExternalMethod = "MultiDocumentSign";
                                setExternalParameter.Error = nodeList[0].InnerText;
                                setExternalParameter.Result = false;
                                CallSetExternal(setExternalParameter);

                                return false;
                            }
                        }
                        finally
                        {
                            if (response != null)
                                response.Dispose();
                        }
                    }
                    LOGGER.Debug("MultiDocumentSign exception" + exw.ToString());
                    setExternalParameter.ExternalMethod = "MultiDocumentSign";
                    setExternalParameter.Error = exw.Message;
                    setExternalParameter.Result = false;
                    CallSetExternal(setExternalParameter);
                    return false;

                }
            }

            setExternalParameter.ExternalMethod = "MultiDocumentSign";
            setExternalParameter.Error = "";
            setExternalParameter.Result = true;
            CallSetExternal(setExternalParameter);

            return true;
        }

        /// <summary>
        /// Copies the string's characters byte for byte into a new array, two bytes per character
        /// in the machine's byte order, low byte first on x86 and x64: "QUJD" becomes 8 bytes, each
        /// letter followed by a zero.
        /// </summary>
        public static Byte[] GetBytes(string str)
        {
            Byte[] bytes = new Byte[str.Length * 2];
            // BlockCopy counts in bytes, so the count is bytes.Length, not the character count.
            Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Downloads a signed document from a URL, validates it through
        /// ESXLongSign.ValidateSignature and returns the text prepared for display in an HTML page.
        /// </summary>
        public static string ValidateSignature(string documentPath)
        {
            try
            {
                // string to bytes
                WebClient webClient = new WebClient();
                // DownloadData reads the whole resource into memory before validation starts.
                byte[] documentBytes = webClient.DownloadData(documentPath);

                //Validation
                string result = KamuSM.ESXLongSign.ValidateSignature(documentBytes);

                // Newlines become </br>, tabs become &nbsp and carriage returns are removed, so
                // "a\r\n\tb" becomes "a</br>&nbspb".
                return result = result.Replace("\n", "</br>").Replace("\t", "&nbsp").Replace("\r", "");

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Signs a fixed local text file with BESSign.testSigningTimeAttrSign and writes the result
        /// as a .p7s file into a fixed folder; every failure is rethrown as an ArgumentException.
        /// </summary>
        public static bool testBESSinger(string besdocumentPaths, string bespin)
        {
            byte[] signedDocument;
            try
            {
                // Errors from signing are turned into ArgumentException with the inner exception's
                // message when there is one.
                signedDocument = KamuSM.BESSign.testSigningTimeAttrSign(@"C:\EESServiceHost\Projects\KamuSM\KEP.TXT", bespin, true);
            }
            catch (Exception exi)
            {
                if (exi.InnerException == null)
                {
                    LOGGER.Debug("SignDocument exception" + exi.Message.ToString());
                    throw new ArgumentException(exi.Message.ToString());
                }
                else
                {
                    LOGGER.Debug("SignDocument exception" + exi.InnerException.Message.ToString());
                    throw new ArgumentException(exi.InnerException.Message.ToString());
                }
            }

            try
            {
                // CreateDirectory does nothing if the folder already exists and returns its info
                // either way.
                DirectoryInfo di = Directory.CreateDirectory(@"C:\ma3api-dotnet\testVerileri\");

                // The signed bytes are handed to AsnIO.dosyayaz with the target .p7s path inside
                // that folder.
                tr.gov.galrebex.renvevik.esya.asn.util.AsnIO.dosyayaz(signedDocument, di.FullName + @"\deneme.p7s");

            }
            catch (Exception exi)
            {
                // Write failures are logged and rethrown the same way as signing failures.
                if (exi.InnerException == null)
                {
                    LOGGER.Debug("Dosya yazma exception" + exi.Message.ToString());
                    throw new ArgumentException(exi.Message.ToString());
                }
                else
                {
                    LOGGER.Debug("Dosya yazma exception" + exi.InnerException.Message.ToString());
                    throw new ArgumentException(exi.InnerException.Message.ToString());
                }
            }
            return true;
        }

        /// <summary>
        /// Signs one document on a BES path, uploads it and reports under BESSinger; the method
        /// used depends on the document path.
        /// </summary>
        public static bool BESSinger(string besdocumentPaths, string bespin)
        {
            processing = true;
            setExternalParameter = new SetExternalParameters();
            

            byte[] signedDocument;
            // SignDocumentForKEP is the default signing method here.
            var forKep = true;

            if (besdocumentPaths.Contains("test"))
                forKep = false;

            try
            {
                // Failures are reported with the inner exception's message when there is one, as
                // in the other operations.
                signedDocument = forKep ? KamuSM.BESSign.SignDocumentForKEP(besdocumentPaths, bespin) : KamuSM.BESSign.SignDocument(besdocumentPaths, bespin);
            }
            catch (Exception exi)
            {
                if (exi.InnerException == null)
                {
                    LOGGER.Debug("SYSARIO TRay intcert exception message=" + exi.Message + " exstack=" + exi.StackTrace);

                    setExternalParameter.ExternalMethod = "BESSinger";
                    setExternalParameter.Error = exi.Message.ToString();
                    setExternalParameter.Result = false;
                    CallSetExternal(setExternalParameter);

                    return false;
                }
                else
                {
                    LOGGER.Debug(exi.InnerException.ToString());

                    setExternalParameter.ExternalMethod = "BESSinger";
                    setExternalParameter.Error = exi.InnerException.Message.ToString();
                    setExternalParameter.Result = false;
                    CallSetExternal(setExternalParameter);

                    return false;
                }
            }

            try
            {
                // The upload query always says xlong=true here, whichever BES method did the
                // signing.
                object[] urls = {besdocumentPaths.Split('/')[0],
                        besdocumentPaths.Split('/')[1],
                        "//",
                        besdocumentPaths.Split('/')[2],
                        "/ESign/PostSigned.aspx?xlong=true&documentPath=",
                        besdocumentPaths.Split('/')[4]
                                  };

                WebRequest request = WebRequest.Create(string.Concat(urls));
                request.ContentType = "application/x-www-form-urlencoded";
                request.Method = "POST";


                // Base64 of the signed bytes, sent as UTF-16 through GetBytes like every other
                // upload.
                string str = Convert.ToBase64String(signedDocument);

                Byte[] byteotherData = GetBytes(str);

                request.ContentLength = byteotherData.Length;
                LOGGER.Debug("SignDocument.GetRequestStream before");
                Stream newStream = request.GetRequestStream();

                // Send the data.
                newStream.Write(byteotherData, 0, byteotherData.Length);
                newStream.Close();
                LOGGER.Debug("SignDocument.GetRequestStream after");

                //response                
                WebResponse response = request.GetResponse();
                response.Close();

            }
            catch (WebException exw)
            {
                // A faultstring in the error body becomes the reported error; otherwise the
                // WebException message is reported.
                WebResponse errorResponse = exw.Response;
                using (Stream response = errorResponse.GetResponseStream())
                {
                    try
                    {
                        StreamReader reader = new StreamReader(response);
                        string soapResponse = reader.ReadToEnd();
                        XmlDocument exesp = new XmlDocument();
                        exesp.XmlResolver = null;
                        exesp.LoadXml(soapResponse);
                        XmlNodeList nodeList = exesp.GetElementsByTagName("faultstring");
                        if (nodeList != null && nodeList.Count > 0
                            && !string.IsNullOrEmpty(nodeList[0].InnerText))
                        {
                            LOGGER.Debug("BESSigner exception " + nodeList[0].InnerText);

                            setExternalParameter.ExternalMethod = "BESSinger";
                            setExternalParameter.Error = nodeList[0].InnerText;
                            setExternalParameter.Result = false;
                            CallSetExternal(setExternalParameter);

                            return false;
                        }
                    }
                    finally
                    {
                        if (response != null)
                            response.Dispose();
                    }
                }
                LOGGER.Debug("BESSigner exception" + exw.ToString());
                setExternalParameter.ExternalMethod = "BESSinger";
                setExternalParameter.Error = exw.Message;
                setExternalParameter.Result = false;
                CallSetExternal(setExternalParameter);
                return false;

            }

            // Success is reported only after the upload returned without a WebException.
            setExternalParameter.ExternalMethod = "BESSinger";
            setExternalParameter.Error = "";
            setExternalParameter.Result = true;
            CallSetExternal(setExternalParameter);

            return true;
        }
    }
}
