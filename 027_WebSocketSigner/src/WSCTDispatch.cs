/*
 * Bridges a WebSocket client to a smart card signer and to remote servlets. Each request flow logs
 * in to a card terminal, signs text, XML or PDF data, posts the result over a Java object stream,
 * and returns a JavaScript call string for the client or pushes one through the session. Signing
 * results come back through callback methods into the imzaliVeri field, which the caller reads
 * right after each signing call, so imzalanacakVeri and imzaliVeri act as shared slots between a
 * method and its callback. The login flow needs an order: OturumKoduAl stores the session values,
 * GirisMetniImzala checks them and signs, and SistemeGirisYap sends that stored signature. The
 * invoice flows need SignInvParameters set first, then a fetch step that fills xmlDataList or
 * pdfDataList before the matching sign-and-upload step reads them by index.
 */
using ESigner;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using WebSocketSigner.Basvuru;
using WebSocketSigner.Server;

namespace WebSocketSigner
{



    /// <summary>
    /// Per-call state lives in plain fields with no locking, so calls on one instance must run one
    /// at a time; two overlapping calls would overwrite each other's imzalanacakVeri and
    /// imzaliVeri.
    /// </summary>
    internal class WSCTDispatch
    {
        /// <summary>
        /// Text that the next SignData call signs; SignDataCallback reads it to build the signed
        /// structure and then sets it to null, so it must be assigned before every SignData call.
        /// </summary>
        private String imzalanacakVeri;

        /// <summary>
        /// Result slot written by SignDataCallback or SignXmlAndPdfCallback; each signing method
        /// sets it to null first so that a result left from an earlier operation is not taken as
        /// success.
        /// </summary>
        private byte[] imzaliVeri;

        /// <summary>
        /// Login text received from the server by OturumKoduAl; null until that call succeeds,
        /// which makes GirisMetniniKontrolEt reject every login attempt.
        /// </summary>
        private String girisMetni;

        /// <summary>
        /// Overwritten from SignInvParameters["kullaniciId"] at the start of each invoice fetch or
        /// upload method, and written into every servlet request those methods send.
        /// </summary>
        private String kullaniciId = "";

        /// <summary>
        /// Session code from the same OturumKoduAl response; compared with the value the client
        /// sends back during login.
        /// </summary>
        private String oturumKodu;

        /// <summary>
        /// Time value from the same OturumKoduAl response; the third of the values that
        /// GirisMetniniKontrolEt must find unchanged.
        /// </summary>
        private String saat;

        /// <summary>
        /// Uncompressed XML documents filled by XmlDosyasiAl; entry i belongs to
        /// SignInvParameters["xmlData" + i], and XmlDosyasiGonder signs them by that same index.
        /// </summary>
        private List<byte[]> xmlDataList = new List<byte[]>();

        /// <summary>
        /// Must be set by the caller before any invoice method runs. Keys read are kullaniciId,
        /// xmlCount, serverBase, docType and xmlData0 up to xmlData(xmlCount-1); each xmlData value
        /// is split on '&amp;' and only fields 1 and 2 are used.
        /// </summary>
        public Dictionary<String, Object> SignInvParameters;

        /// <summary>
        /// Session used to push result scripts or JSON to the client from the methods that return
        /// void.
        /// </summary>
        SignerWebSocketService Imzwssession;

        /// <summary>
        /// PDF bytes filled by PdfDosyasiAl, indexed like xmlDataList, and signed one by one in
        /// PdfDosyasiGonder.
        /// </summary>
        private List<byte[]> pdfDataList = new List<byte[]>();

         public WSCTDispatch(SignerWebSocketService imzwssession)
         {
              Imzwssession = imzwssession;
         }


        /// <summary>
        /// Prepares the card for signing and reports whether a login session is ready. A non-empty
        /// alias is Base64 of UTF-8 JSON with integer Card and Cert fields; for example Base64 of
        /// {"Card":0,"Cert":1} selects card 0, certificate 1, and no PIN form is shown. An empty
        /// alias opens the PIN form only when no session is ready. Throws when no terminal is
        /// found, and the result is always read from IsReadyLogin after these steps.
        /// </summary>
        public bool TerminalLogin(String alias)
        {
            ESignerManager eman = ESignerManager.GetInstance();

            // Runs before HasTerminal is read, so the check below reflects this initialisation.
            eman.InitTerminals();

            if (!eman.HasTerminal)
            {
                throw new Exception("Takılı bir kart bulunamadı !");
            }

            if (!String.IsNullOrEmpty(alias))
            {
                // A value that is not Base64 throws FormatException, and missing Card or Cert keys
                // make the integer casts below throw; neither is caught here, so callers receive
                // the exception.
                JObject jsonObject = JObject.Parse(System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(alias)));
                eman.SelectCertificate((Int32)jsonObject.GetValue("Card"), (Int32)jsonObject.GetValue("Cert"), false);
            }
            else if (!eman.IsReadyLogin || !eman.IsSelectedTerminalLogin)
            {
                //terminal session acılmamış ise card pin isterim.   
                TerminalLoginForm terminalLoginForm = new TerminalLoginForm(SignerServer.getInstance().ProcessIcon.StartupForm);
                // ShowDialog blocks until the form closes; its result is ignored and success is
                // judged only by IsReadyLogin below.
                terminalLoginForm.ShowDialog();
            }

            return ESignerManager.GetInstance().IsReadyLogin;
        }


        #region Logon

        /// <summary>
        /// Signs the given text as it stands, with no session value check, and returns
        /// applet_imzaAtildi carrying the Base64 signed structure. A failed terminal login returns
        /// an empty string, which the client receives as an empty script.
        /// </summary>
        private String GirisMetniAssosImzala(string alias, String metin)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzalanacakVeri = metin;
            imzaliVeri = null;
            // The null check below relies on the callback having filled imzaliVeri by the time
            // SignData returns; if it has not, the method falls through to the error dialog.
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(metin), this.SignDataCallback);
            if (imzaliVeri != null)
            {
                WebSocketLogger.GetLogger().Info(Convert.ToBase64String(imzaliVeri));
                return "applet_imzaAtildi('" + Convert.ToBase64String(imzaliVeri) + "')";
            }
            return "hataDialog('İmza atılması sırasında hata oluştu. İnternet bağlantı ayarlarınızı kontrol ediniz.')";
        }

        /// <summary>
        /// Signs the login text only after the three values match those stored by OturumKoduAl. The
        /// signature is kept in imzaliVeri for a later SistemeGirisYap call and is not included in
        /// the returned script.
        /// </summary>
        private String GirisMetniImzala(string alias, String metin, String tarihsaat, String oturumkodu)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            //GirisMetniimzala Başlangıc
            if (GirisMetniniKontrolEt(metin, oturumkodu, tarihsaat) != null)
                return GirisMetniniKontrolEt(metin, oturumkodu, tarihsaat);

            // Example: metin "A", tarihsaat "12:00" and oturumkodu "X1" give "A\n12:00\nX1" as the
            // text to sign.
            imzalanacakVeri = GetSignedDataForLogin(metin, tarihsaat, oturumkodu);
            // Null comes back only when GetSignedDataForLogin caught an exception, such as a null
            // argument.
            if (imzalanacakVeri == null)
            {
                return "hataDialog('İmzalamak istediğiniz veri UTF-8 olarak kodlanamıyor.')";
            }
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);
            //GirisMetniimzala Bitiş

            if (imzaliVeri != null)
            {
                // imzaliVeri is left set on purpose; SistemeGirisYap sends it to the server in the
                // next step.
                return "applet_imzaAtildi()";
            }
            return "hataDialog('İmza atılması sırasında hata oluştu. İnternet bağlantı ayarlarınızı kontrol ediniz.')";
        }

        /// <summary>
        /// Posts the stored login signature and reads a verdict; no signing happens here, so
        /// imzaliVeri must already hold the result of GirisMetniImzala from this instance. The
        /// request order is "signed-login", text bytes, tarihsaat, oturumkodu, signature. Reply
        /// element 0 selects the outcome: null or "HATA" uses element 1 as a message, "TOKEN" uses
        /// element 1 as the token, and any other value yields a generic error.
        /// </summary>
        private String SistemeGirisYap(string alias, String metin, String tarihsaat, String oturumkodu, String serverBase, String pathEx)
        {
            if (GirisMetniniKontrolEt(metin, oturumkodu, tarihsaat) != null)
                return GirisMetniniKontrolEt(metin, oturumkodu, tarihsaat);
            try
            {
                // Address is built by plain concatenation; serverBase "base" and pathEx "login"
                // give "base/login", so neither part should carry its own slash at the join.
                ServletURLConnection conn = new ServletURLConnection(serverBase + "/" + pathEx);

                WebSocketLogger.GetLogger().Info(serverBase + "/" + pathEx);
                JavaObjectStream outStream = new JavaObjectStream(conn.Request.GetRequestStream(), false);
                outStream.WriteString("signed-login");
                // The servlet reads the objects positionally, so this write order must match what
                // the server expects.
                outStream.WriteByte(System.Text.Encoding.UTF8.GetBytes(metin));
                outStream.WriteObject(tarihsaat);
                outStream.WriteObject(oturumkodu);
                outStream.WriteByte(imzaliVeri);
                outStream.Flush();
                JavaObjectStream inStream = new JavaObjectStream(conn.Request.GetResponse().GetResponseStream(), true);

                Object[] readObjects = inStream.Read();
                inStream.Close(); // lets the connection go back to the pool (the next request to the portal waits for it)

                // The cast throws InvalidCastException if the server puts a non-string first; the
                // general catch below turns that into an error dialog.
                String control = (String)readObjects[0];
                if (control == null || control.Equals("HATA"))
                {
                    String message = (String)readObjects[1];
                    return "hataDialog('" + message + "')";
                }
                else if (control.Equals("TOKEN"))
                {
                    String urlencoded = (String)readObjects[1];

                    // Token is URL-encoded before being embedded in the script; for example "a
                    // b/c" becomes "a+b%2fc" with this encoder.
                    return "applet_girisOnaylandi('" + System.Web.HttpUtility.UrlEncode(urlencoded, System.Text.Encoding.UTF8) + "')";
                }
                return "hataDialog('Sunucu ile iletişimde problem var')";
            }
            catch (System.IO.FileNotFoundException ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                return "hataDialog('Sunucu'ya erişilemedi. Lütfen bir süre sonra tekrar deneyiniz.')";
            }
            catch (Exception e)
            {
                WebSocketLogger.GetLogger().Error(e.Message, e);
                return "hataDialog('Sunucu ile iletişim sırasında hata oluştu, lütfen bir süre sonra tekrar deneyiniz.')";
            }
        }

        /// <summary>
        /// Callback passed to SignData. It combines the Base64 signature with the UTF-8 bytes of
        /// imzalanacakVeri into the stored signed structure, writes it to imzaliVeri and clears
        /// imzalanacakVeri. If imzalanacakVeri is null here, GetBytes throws ArgumentNullException.
        /// dataId is not read, and the method always returns true.
        /// </summary>
        public bool SignDataCallback(string dataId, string signedDataBase64)
        {
            imzaliVeri = SignerUtils.CreateAndSaveSignedData(signedDataBase64, System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri));
            imzalanacakVeri = null;
            return true;
        }

        /// <summary>
        /// Joins the three login values with "\n" after passing each through a UTF-8 encode and
        /// decode. A null argument makes GetBytes throw, and the method then logs and returns null.
        /// Unpaired surrogates are replaced with U+FFFD by the default encoder rather than
        /// throwing, so the joined text can differ from the input.
        /// </summary>
        private String GetSignedDataForLogin(String metin, String tarihsaat, String oturumkodu)
        {

            try
            {
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(metin);
                String utf8text = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                bytes = System.Text.Encoding.UTF8.GetBytes(tarihsaat);
                String utf8Tarihsaat = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                bytes = System.Text.Encoding.UTF8.GetBytes(oturumkodu);
                String utf8oturumKodu = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);

                // The server must rebuild exactly this string in this order to check the
                // signature; changing the separator or order breaks verification.
                String signMetni = utf8text + "\n" + utf8Tarihsaat + "\n" + utf8oturumKodu;
                return signMetni;
            }
            catch (Exception e)
            {
                WebSocketLogger.GetLogger().Error(e.Message, e);
            }
            return null;
        }

        /// <summary>
        /// Requests a fresh session from the server with "oturumkodu-al". On "OTURUMKODU" it stores
        /// the login text, session code and time in fields and returns applet_oturumkoduAlindi with
        /// the three values in double quotes. On "HATA" it returns the server message itself rather
        /// than a script, and any other reply returns a protocol error dialog.
        /// </summary>
        private String OturumKoduAl(String serverBase, String pathEx)
        {
            try
            {
                WebSocketLogger.GetLogger().Info("oturumKodual");
                WebSocketLogger.GetLogger().Info(serverBase + "/" + pathEx);
                ServletURLConnection conn = new ServletURLConnection(serverBase + "/" + pathEx);
                JavaObjectStream outStream = new JavaObjectStream(conn.Request.GetRequestStream(), false);
                outStream.WriteString("oturumkodu-al");
                outStream.Flush();
                JavaObjectStream inStream = new JavaObjectStream(conn.Request.GetResponse().GetResponseStream(), true);
                Object[] readObjects = inStream.Read();
                inStream.Close(); // lets the connection go back to the pool (the next request to the portal waits for it)
                // A null first element throws NullReferenceException on Equals, which the catch
                // below turns into the generic session error.
                if (readObjects[0].Equals("HATA"))
                {
                    return (String)readObjects[1];
                }
                else if (readObjects[0].Equals("OTURUMKODU"))
                {
                    // These three fields are what later login calls are checked against; each
                    // successful call here replaces the previous values.
                    girisMetni = (String)readObjects[1];
                    oturumKodu = (String)readObjects[2];
                    saat = (String)readObjects[3];
                    return "applet_oturumkoduAlindi(\"" + girisMetni + "\",\"" + oturumKodu + "\",\"" + saat + "\");";
                }
                return "hataDialog('Sunucu ile iletişimde protokol sorunu oluştu.<br/><br/>Sayfayı yeniden yükleyip tekrar deneyiniz.')";
            }
            catch (Exception e)
            {
                WebSocketLogger.GetLogger().Error(e.Message, e);
                return "hataDialog('Oturum kodu alınamadı.<br/><br/>Lütfen bir süre sonra tekrar deneyiniz.')";
            }
        }

        /// <summary>
        /// Reads length-prefixed strings from a byte buffer: each record has 8 header bytes after
        /// index, a one-byte length at index + 9 and the text from index + 10. The next index is
        /// index + 9 + length; for example index 0 with length 3 reads bytes 10 to 12 and continues
        /// at 12. Only three results fit, so a fourth record throws IndexOutOfRangeException.
        /// </summary>
        private String[] GetString(byte[] data, int index)
        {
            int headerLength = 8;
            int length = 0;
            String[] values = new String[3];
            int count = 0;
            while (index < data.Length - 1)
            {
                length = data[index + headerLength + 1];
                byte[] buffer = new byte[length];
                Array.Copy(data, index + headerLength + 2, buffer, 0, length);
                index = index + headerLength + 1 + length;
                values[count++] = System.Text.Encoding.UTF8.GetString(buffer);
            }
            return values;
        }

        /// <summary>
        /// Returns null when all three values match the stored ones and the error dialog script
        /// otherwise. The parameters shadow the fields, so this. refers to the stored values from
        /// OturumKoduAl. A null on either side counts as a mismatch, and comparison is ordinal and
        /// case sensitive.
        /// </summary>
        private String GirisMetniniKontrolEt(String girisMetni, String oturumKodu, String saat)
        {
            String hataMesaji = "hataDialog('İmzalamak istediğiniz sisteme giriş metni ile beklenen giriş metni farklı olduğu için işleminize devam edilmeyecek.<br/><br/>Bu durum işletim sisteminizin yada web tarayıcınızın UTF-8 kodlaması yapamamasından kaynaklanıyor olabilir. Sisteme giriş işlemini farklı bir bilgisayardan yada farklı bir web tarayıcıdan yeniden denemenizi tavsiye ederiz.')";
            if (this.girisMetni == null || girisMetni == null || !this.girisMetni.Equals(girisMetni))
                return hataMesaji;
            if (this.oturumKodu == null || oturumKodu == null || !this.oturumKodu.Equals(oturumKodu))
                return hataMesaji;
            if (this.saat == null || saat == null || !this.saat.Equals(saat))
                return hataMesaji;
            return null;
        }

        #endregion

        #region ESigner

        /// <summary>
        /// The character array is turned into a string before being handed to
        /// SignerUtils.KartaGiris, whose result is returned unchanged.
        /// </summary>
        public String JsKartaGiris(String keyStoreType, char[] sifre, String dll)
        {
            return SignerUtils.KartaGiris(ESignerManager.GetInstance(), keyStoreType, new String(sifre), dll);
        }

        /// <summary>
        /// Public entry point that takes alias last and passes it first to the private method.
        /// </summary>
        public String JsGirisMetniImzala(String metin, String tarihsaat, String oturumkodu, String alias)
        {
            return GirisMetniImzala(alias, metin, tarihsaat, oturumkodu);
        }

        /// <summary>
        /// Same as above for the signing path without session checks.
        /// </summary>
        public String JsGirisMetniAssosImzala(String metin, String alias)
        {
            return GirisMetniAssosImzala(alias, metin);
        }

        public String JsOturumKoduAl(String serverBase, String pathEx)
        {
            return OturumKoduAl(serverBase, pathEx);
        }

        /// <summary>
        /// Sets the text to sign and then runs the server login step, which sends imzaliVeri as it
        /// stands; a GirisMetniImzala call on this instance must therefore come first for a
        /// signature to be present.
        /// </summary>
        public String JsImzaliGiris(String metin, String tarihsaat, String oturumkodu, String alias, String serverBase, String pathEx)
        {
            imzalanacakVeri = GetSignedDataForLogin(metin, tarihsaat, oturumkodu);
            return SistemeGirisYap(alias, metin, tarihsaat, oturumkodu, serverBase, pathEx);
        }



        #endregion

        #region Fatura


        /// <summary>
        /// Fetches every PDF, pushes the fetch status script, and signs and uploads only when all
        /// xmlCount PDFs arrived. A count of 0 skips signing because the list is empty. Exceptions
        /// outside the called methods, such as a missing xmlCount key, become a hataGoster script
        /// carrying the exception message.
        /// </summary>
        public void PdfImzala()
        {
            try
            {
                Imzwssession.SendToClient(PdfDosyasiAl());
                // A server rejection makes PdfDosyasiAl stop early, leaving fewer entries than
                // xmlCount, so this check prevents signing a partial set.
                if (pdfDataList.Count > 0 && pdfDataList.Count == Convert.ToInt32(SignInvParameters["xmlCount"]))
                {
                    Imzwssession.SendToClient(PdfDosyasiGonder());

                }
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                Imzwssession.SendToClient("hataGoster('" + ex.Message + "')");
            }
        }

        /// <summary>
        /// Downloads one PDF per xmlData entry with the "pdfGetir" command and appends it to
        /// pdfDataList. The list is cleared first so entries from an earlier run do not shift
        /// indices. Example: "a&amp;b&amp;c" splits into ["a","b","c"], and "b" and "c" are sent as
        /// the first and fourth objects. A reply whose first element is not "1" returns element 1
        /// as a raw message and stops the loop.
        /// </summary>
        private String PdfDosyasiAl()
        {
            pdfDataList.Clear();
            kullaniciId = (String)SignInvParameters["kullaniciId"];

            int xmlCount = Convert.ToInt32(SignInvParameters["xmlCount"]);
            String xmlDataKey = "xmlData";
            try
            {
                for (int i = 0; i < xmlCount; i++)
                {
                    String[] xmlData = ((String)SignInvParameters[xmlDataKey + i]).Split('&');

                    ServletURLConnection conn = new ServletURLConnection(SignInvParameters["serverBase"]?.ToString() + "/esign");
                    JavaObjectStream outStream = new JavaObjectStream(conn.Request.GetRequestStream(), false);
                    outStream.WriteObject(xmlData[1]);
                    outStream.WriteObject("pdfGetir");
                    outStream.WriteObject(kullaniciId);
                    outStream.WriteObject(xmlData[2]);
                    // Unboxing to long needs the stored value to be a boxed long; a string or
                    // boxed int throws InvalidCastException, which the catch below reports as an
                    // access error.
                    outStream.WriteObject(Convert.ToString((long)SignInvParameters["docType"]));
                    outStream.Flush();
                    JavaObjectStream inStream = new JavaObjectStream(conn.Request.GetResponse().GetResponseStream(), true);
                    Object[] readObjects = inStream.Read();
                    inStream.Close(); // lets the connection go back to the pool (the next request to the portal waits for it)
                    String hataString = (String)readObjects[0];

                    // Written with the literal first so that a null first element counts as
                    // failure instead of throwing.
                    if (!"1".Equals(hataString))
                    {
                        String message = (String)readObjects[1];
                        return message;
                    }

                    byte[] pdfData = (byte[])readObjects[1];
                    pdfDataList.Add(pdfData);
                }
                return "pdfAlindi();";
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                return "hataGoster('Sunucuya erişim sağlanamadı.')";
            }
        }

        /// <summary>
        /// Callback for XML and PDF signing; it stores the decoded Base64 bytes directly without
        /// the extra wrapping that SignDataCallback applies, and it does not use imzalanacakVeri.
        /// Always returns true.
        /// </summary>
        public bool SignXmlAndPdfCallback(string dataId, string signedDataBase64)
        {
            imzaliVeri = Convert.FromBase64String(signedDataBase64);
            return true;
        }

        /// <summary>
        /// Signs each fetched XML, zips it under the file name from field 2 of its xmlData entry
        /// and uploads it with the "xmlKaydet" command. A signing failure or a cancelled login ends
        /// the loop at once, while a server rejection only marks the run as faulty and moves on to
        /// the next file. XmlDosyasiAl must have filled xmlDataList, otherwise xmlDataList[i]
        /// throws and the inner catch reports a signing error.
        /// </summary>
        public String XmlDosyasiGonder()
        {
            kullaniciId = (String)SignInvParameters["kullaniciId"];

            int xmlCount = Convert.ToInt32(SignInvParameters["xmlCount"]);
            String xmlDataKey = "xmlData";

            bool isFaultFile = false;

            try
            {
                for (int i = 0; i < xmlCount; i++)
                {
                    String[] xmlData = ((String)SignInvParameters[xmlDataKey + i]).Split('&');

                    byte[] signedXMLData = null;

                    try
                    {
                        // Cleared before login so that a null after SignXML means no signature was
                        // produced for this file.
                        imzaliVeri = null;
                        
                        // Login is checked again for every file; an empty return string ends the
                        // whole run without sending anything for the files that remain.
                        if (!TerminalLogin(""))
                        {
                            return "";
                        }
                        

                        SignerUtils.SignXML(ESignerManager.GetInstance(), xmlDataList[i], this.SignXmlAndPdfCallback);

                        if (imzaliVeri == null)
                        {
                            return "hataGoster('İmzalama işlemi durduruldu!')";
                        }
                        signedXMLData = imzaliVeri;
                    }
                    catch (Exception ex)
                    {
                        WebSocketLogger.GetLogger().Error(ex.Message, ex);
                        // Shows a modal error box owned by the startup form before returning the
                        // script, so the call blocks until the user closes it.
                        System.Windows.Forms.MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return "hataGoster('Dosya onaylama işlemi sırasında bir hata oluştu.')";
                    }

                    //imzalanırken zip dosyası haline getirildi.Xml data zip dosyasine cevrildi.
                    byte[] zipFile = Util.ZipOneFile(xmlData[2], signedXMLData);

                    // Each file uses its own connection to serverBase + "/esign".
                    ServletURLConnection conn = new ServletURLConnection(SignInvParameters["serverBase"]?.ToString() + "/esign");

                    JavaObjectStream outStream = new JavaObjectStream(conn.Request.GetRequestStream(), false);
                    outStream.WriteObject(xmlData[1]);
                    outStream.WriteObject("xmlKaydet");
                    outStream.WriteObject(kullaniciId);
                    outStream.WriteObject(xmlData[2]);
                    // docType may arrive as a string or a long; both become a string on the wire,
                    // and any other type throws InvalidCastException in the else branch.
                    if (SignInvParameters["docType"] is String)
                        outStream.WriteObject((String)SignInvParameters["docType"]);
                    else
                        outStream.WriteObject(Convert.ToString((long)SignInvParameters["docType"]));
                    // The zipped signed XML is the last object in the request.
                    outStream.WriteByteArray(zipFile);
                    outStream.Flush();
                    JavaObjectStream inStream = new JavaObjectStream(conn.Request.GetResponse().GetResponseStream(), true);
                    Object[] readObjects = inStream.Read();
                    inStream.Close(); // lets the connection go back to the pool (the next request to the portal waits for it)

                    // "1" means the server accepted the file; any other first element is logged
                    // and marks the run as failed.
                    if (readObjects[0].Equals("1")) //Doğrulanan record düzeyinde izlemek için loguna yazıldı.  
                        WebSocketLogger.GetLogger().Info(xmlData[2] + " Doğrulandı");
                    else
                    {
                        isFaultFile = true;
                        WebSocketLogger.GetLogger().Info(readObjects[0]);
                        WebSocketLogger.GetLogger().Error(xmlData[2] + " Doğrulanamadı");
                        
                    }
                }
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                System.Windows.Forms.MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "hataGoster('Dosya onaylama sonrasında sunucuya erişim sağlanamadı.')";
            }

            // islemBasarili is returned only when no file was marked faulty during the loop.
            if (!isFaultFile)
                return "islemBasarili();";
            else
                return "hataGoster('Dosya doğrulanamadı.')";
        }

        /// <summary>
        /// Signs each fetched PDF and uploads the signed bytes unzipped with the "pdfKaydet"
        /// command, following the same failure rules as XmlDosyasiGonder. Here docType must be a
        /// boxed long, since there is no string branch. PdfDosyasiAl must have filled pdfDataList
        /// first.
        /// </summary>
        public String PdfDosyasiGonder()
        {
            kullaniciId = (String)SignInvParameters["kullaniciId"];

            int pdfcount = Convert.ToInt32(SignInvParameters["xmlCount"]);
            String pdfDataKey = "xmlData";
            String xmlData;

            bool isFaultFile = false;

            try
            {
                for (int i = 0; i < pdfcount; i++)
                {
                    // The entry is read before signing, but it is split only after the card has
                    // signed.
                    xmlData = (String)SignInvParameters[pdfDataKey + i];
                    byte[] signedPDFData;
                    String[] xmlFields;
                    try
                    {
                        // Login comes before clearing imzaliVeri here, the reverse of the XML
                        // path; either order leaves imzaliVeri null before SignPdf runs.
                        if (!TerminalLogin(""))
                        {
                            return "";
                        }
                        imzaliVeri = null;
                        SignerUtils.SignPdf(ESignerManager.GetInstance(), pdfDataList[i], this.SignXmlAndPdfCallback);
                        if (imzaliVeri == null)
                        {
                            return "hataGoster('İmzalama işlemi durduruldu!')";
                        }
                        signedPDFData = imzaliVeri;

                    }
                    catch (Exception ex)
                    {
                        WebSocketLogger.GetLogger().Error(ex.Message, ex);
                        System.Windows.Forms.MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return "hataGoster('Dosya onaylama işlemi sırasında bir hata oluştu.')";
                    }

                    // An entry with fewer than three '&' fields throws at the writes below, which
                    // land in the outer catch and report a server access error.
                    xmlFields = xmlData.Split('&');

                    ServletURLConnection conn = new ServletURLConnection(SignInvParameters["serverBase"]?.ToString() + "/esign");
                    JavaObjectStream outStream = new JavaObjectStream(conn.Request.GetRequestStream(), false);

                    outStream.WriteObject(xmlFields[1]);
                    outStream.WriteObject("pdfKaydet");
                    outStream.WriteObject(kullaniciId);
                    outStream.WriteObject(xmlFields[2]);
                    // Unboxing to long throws for a string docType, which the outer catch reports
                    // as a server access error.
                    outStream.WriteObject(Convert.ToString((long)SignInvParameters["docType"]));
                    outStream.WriteByteArray(signedPDFData);
                    outStream.Flush();

                    JavaObjectStream inStream = new JavaObjectStream(conn.Request.GetResponse().GetResponseStream(), true);
                    Object[] readObjects = inStream.Read();
                    inStream.Close(); // lets the connection go back to the pool (the next request to the portal waits for it)

                    // "1" is success; any other value is logged and sets the fault flag without
                    // stopping the loop.
                    if (readObjects[0].Equals("1")) //Doğrulanan record düzeyinde izlemek için loguna yazıldı.  
                        WebSocketLogger.GetLogger().Info(xmlFields[2] + " İmzalandı ve kaydedildi.");
                    else
                    {
                        isFaultFile = true;
                        WebSocketLogger.GetLogger().Info(readObjects[0]);
                        WebSocketLogger.GetLogger().Error(xmlFields[2] + " Kayıt başarısız.");
                        

                    }


 
                }
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                System.Windows.Forms.MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, ex.Message, "Hata", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "hataGoster('Dosya onaylama sonrasında sunucuya erişim sağlanamadı.')";
            }

            if (!isFaultFile)
                return "islemBasarili();";
            else
                return "hataGoster('Dosya doğrulanamadı.')";
        }

        /// <summary>
        /// Downloads each XML with the "xmlGetir" command; reply element 1 holds compressed bytes
        /// that Util.UnZip expands before they are stored at the same index in xmlDataList. The
        /// list is cleared first, and a reply not starting with "1" returns element 1 as a raw
        /// message and ends the fetch.
        /// </summary>
        private String XmlDosyasiAl()
        {
            xmlDataList.Clear();
            kullaniciId = (String)SignInvParameters["kullaniciId"];

            int xmlCount = Convert.ToInt32(SignInvParameters["xmlCount"]);
            String xmlDataKey = "xmlData";
            try
            {
                for (int i = 0; i < xmlCount; i++)
                {
                    String[] xmlData = ((String)SignInvParameters[xmlDataKey + i]).Split('&');

                    ServletURLConnection conn = new ServletURLConnection(SignInvParameters["serverBase"]?.ToString() + "/esign");
                    JavaObjectStream outStream = new JavaObjectStream(conn.Request.GetRequestStream(), false);
                    outStream.WriteObject(xmlData[1]);
                    outStream.WriteObject("xmlGetir");
                    outStream.WriteObject(kullaniciId);
                    outStream.WriteObject(xmlData[2]);
                    if (SignInvParameters["docType"] is String)
                        outStream.WriteObject((String)SignInvParameters["docType"]);
                    else
                        outStream.WriteObject(Convert.ToString((long)SignInvParameters["docType"]));
                    outStream.Flush();
                    JavaObjectStream inStream = new JavaObjectStream(conn.Request.GetResponse().GetResponseStream(), true);
                    Object[] readObjects = inStream.Read();
                    inStream.Close(); // lets the connection go back to the pool (the next request to the portal waits for it)
                    String hataString = (String)readObjects[0];

                    if (!"1".Equals(hataString))
                    {
                        String message = (String)readObjects[1];
                        return message;
                    }

                    byte[] xmlGzip = (byte[])readObjects[1];
                    byte[] xmlData1 = Util.UnZip(xmlGzip);
                    xmlDataList.Add(xmlData1);
                }
                return "xmlAlindi();";
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                return "hataGoster('Sunucuya erişim sağlanamadı.')";
            }
        }
        /// <summary>
        /// Fetches all XML files, pushes the fetch status, and signs and uploads only when every
        /// file arrived; otherwise only the fetch status or error reaches the client. Exceptions
        /// outside the called methods are sent as a hataGoster script.
        /// </summary>
        public void FaturaImzala()
        {
            try
            {
                Imzwssession.SendToClient(XmlDosyasiAl());
                if (xmlDataList.Count > 0 && xmlDataList.Count == Convert.ToInt32(SignInvParameters["xmlCount"]))
                {
                    Imzwssession.SendToClient(XmlDosyasiGonder());

                }
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                Imzwssession.SendToClient("hataGoster('" + ex.Message + "')");
            }
        }

        #endregion

        #region Basvuru

        /// <summary>
        /// Opens a modal file picker limited to PDF files and returns the full path, or null when
        /// the user cancels.
        /// </summary>
        public String DosyaSec()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "PDF Documents | *.pdf";

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                return fileDialog.FileName;
            else
                return null;
        }

        /// <summary>
        /// Builds an application object from the client parameters, fills the holder fields from
        /// the certificate that matches the entered tax or identity number, creates a PDF and signs
        /// it, posts it to serverBase + "/esign", and reports the outcome as JSON through the
        /// session. For the EntegrasyonBasvuruBis type the user picks a file, and that file is
        /// signed in place of the generated PDF. A cancelled pick returns before the try block, so
        /// nothing is sent to the client in that case.
        /// </summary>
        public void BasvuruPdfGonder(Dictionary<String, Object> jo)        {
            System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
            BasvuruTemel basvuru = new BasvuruFactory().getBasvuru(jo);
            if (basvuru is EntegrasyonBasvuruBis)
            {
                ((EntegrasyonBasvuruBis)basvuru).BisFile = DosyaSec();
                if (((EntegrasyonBasvuruBis)basvuru).BisFile == null)
                {
                    MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, "Dosya Seçilmedi !", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }

            try
            {
                // All later steps run only when a terminal session is ready; otherwise the else
                // branch at the end reports a stop.
                if (TerminalLogin(""))
                {
                    ECertificate selectedcert = null;

                    // Vkn takes precedence; Tckn is used only when Vkn is null or empty, and with
                    // both empty no certificate is searched and the mismatch branch runs.
                    if (!String.IsNullOrEmpty((basvuru.Vkn)))
                    {
                        selectedcert = ESignerManager.GetInstance().GetCertificateByUIDNumber(basvuru.Vkn, true);
                    }
                    else if (!String.IsNullOrEmpty(basvuru.Tckn))
                    {
                        selectedcert = ESignerManager.GetInstance().GetCertificateByUIDNumber(basvuru.Tckn, true);
                    }


                    if (selectedcert != null)
                    {
                        // For a legal entity the whole certificate name becomes Unvan; otherwise
                        // it is split into first and last names.
                        if (basvuru.IsTuzel())
                        {
                            basvuru.Unvan = SignerUtils.GetUnvanFromCertificate(selectedcert);
                        }
                        else
                        {
                            String ad_soyad = SignerUtils.GetUnvanFromCertificate(selectedcert);
                            // Splits at the last space: "Ali Veli Can" gives Ad "Ali Veli" and
                            // Soyad "Can". A name with no space makes LastIndexOf return -1,
                            // Substring(0, -1) throws, and the outer catch sends the exception
                            // message as a hataDialog.
                            basvuru.Ad = ad_soyad.Substring(0, ad_soyad.LastIndexOf(" "));
                            basvuru.Soyad = ad_soyad.Substring(ad_soyad.LastIndexOf(" ") + 1);
                            if (basvuru is EDefterBasvuru)
                            {
                                ((EDefterBasvuru)basvuru).EImzaGecerlilikTarih = String.Format("{0:MM/dd/yyyy}", selectedcert.getNotAfter());
                            }

                        }

                        // The same GUID is embedded in the generated PDF and sent with the
                        // request, linking the document to the submission.
                        String view_guid = Guid.NewGuid().ToString();
                        byte[] dataToSign = PDFFactory.CreatePdf(basvuru, view_guid);

                        // Login is checked again after PDF creation; a failure returns silently
                        // without a message to the client.
                        if (!TerminalLogin(""))
                        {
                            return;
                        }

                        imzaliVeri = null;
                        

                        if (basvuru is EntegrasyonBasvuruBis)
                        {
                            // For this type the user's chosen file path is signed, and the
                            // generated dataToSign is not used.
                            SignerUtils.SignPdf(ESignerManager.GetInstance(), ((EntegrasyonBasvuruBis)basvuru).BisFile, this.SignXmlAndPdfCallback);
                        }
                        else
                        {
                            SignerUtils.SignPdf(ESignerManager.GetInstance(), dataToSign, this.SignXmlAndPdfCallback);
                        }
                        ServletURLConnection conn = new ServletURLConnection(jo["serverBase"]?.ToString() + "/esign");
                        // Sends the application object, the GUID and imzaliVeri as it stands after
                        // the signing call; the reply is a list of strings whose first element
                        // names the reply kind.
                        LinkedList<String> ll = conn.writeObjects(basvuru, view_guid, imzaliVeri);
                        
                        // "efatura" replies carry a status in element 1: "1" adds the document
                        // number from element 2 and the last element as the message, and "-1" adds
                        // only a failure message. Any other status sends an empty JSON object
                        // "{}".
                        if (ll.ElementAt(0).Equals("efatura"))
                        {

                            JObject jsonObj = new JObject();

                            if (ll.ElementAt(1).Equals("1"))
                            {
                                jsonObj.Add("success", true);
                                jsonObj.Add("redirect", "/success.html?evrak=" + ll.ElementAt(2));
                                jsonObj.Add("evrakno", ll.ElementAt(2));
                                jsonObj.Add("msg", ll.Last());

                            }
                            else if(ll.ElementAt(1).Equals("-1"))
                            {
                                jsonObj.Add("success", false);
                                jsonObj.Add("msg", ll.Last());
                                
                            }

                            Imzwssession.SendToClient(jsonObj.ToString());

                        }else if((ll.ElementAt(0).Equals("edefter")))
                        {
                            JObject jsonObj = new JObject();
                            jsonObj.Add("success", true);
                            jsonObj.Add("msg", ll.ElementAt(1));

                            Imzwssession.SendToClient(jsonObj.ToString());
                        }
                        else
                        {
                            // Unknown reply kinds are logged and shown in a warning box; nothing
                            // is sent to the client, so it receives no reply for this request.
                            WebSocketLogger.GetLogger().Info(ll);
                            MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, ll.Last(), "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                            

                    }
                    else
                    {

                        // No certificate matched the entered number, so the currently selected
                        // certificate is read only to quote its serial number attribute in the
                        // messages.
                        selectedcert = ESignerManager.GetInstance().GetSelectedCertificate();

                        JObject jsonObj = new JObject();
                        jsonObj.Add("success", false);
                        // The client message quotes basvuru.Vkn, while the dialog below falls back
                        // to Tckn when Vkn is blank.
                        jsonObj.Add("msg", "İmzalama işlemi durduruldu. Girilen bilgiler mali mühür ile uyumlu değil! Mali mühürdeki VKN/TCKN:" + selectedcert.getSubject().getSerialNumberAttribute() + " Formda girilen VKN/TCKN:" + basvuru.Vkn  );

                        Imzwssession.SendToClient(jsonObj.ToString());


                        System.Text.StringBuilder message = new System.Text.StringBuilder();
                        message.Append("İmzalama işlemi durduruldu.\n");
                        message.Append("Girilen bilgiler mali mühür ile uyumlu değil!\n");
                        message.Append("Mali mühürdeki VKN/TCKN (");
                        message.Append(selectedcert.getSubject().getSerialNumberAttribute());
                        message.Append(") ile formda girilen VKN/TCKN (");
                        message.Append(String.IsNullOrWhiteSpace(basvuru.Vkn) ? basvuru.Tckn : basvuru.Vkn);
                        message.Append(") uyuşmuyor.");
                        
                        System.Windows.Forms.MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, message.ToString(), "Uyarı", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                    }
                }
                else
                {
                    // Terminal login failed; the user sees a warning and the client receives a
                    // JSON failure.
                    MessageBox.Show(SignerServer.getInstance().ProcessIcon.StartupForm, "İmzalama işlemi Durduruldu!", "Uyarı", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    
                    JObject jsonObj = new JObject();
                    jsonObj.Add("success", false);
                    jsonObj.Add("msg", "İmzalama işlemi durduruldu");

                    Imzwssession.SendToClient(jsonObj.ToString());
                }
                // The finally block still runs after this return.
                return;
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                // Any exception in the flow reaches the client as a hataDialog script carrying its
                // message.
                Imzwssession.SendToClient("hataDialog('" + ex.Message + "')");

              
            }
            finally
            {
                try
                {
                    // Runs on every exit from the try block, including the early return after a
                    // failed second login.
                    memoryStream.Close();
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

        }

        #endregion

        #region GTB
        /// <summary>
        /// Asks SignerUtils whether the card for alias is valid and returns the answer inside
        /// applet_kartKontrolEdildi. Boolean.ToString produces "True" or "False", so the script
        /// receives applet_kartKontrolEdildi("True"); any exception yields "False".
        /// </summary>
        public String KartGecerlimi(String alias)
        {
            try
            {
                bool durum = SignerUtils.KartGecerlimi(alias);

                return "applet_kartKontrolEdildi(\"" + durum + "\");";
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
                return "applet_kartKontrolEdildi(\"" + false + "\");";
            }
        }

        /// <summary>
        /// Signs the invoice number and total joined by "\n", for example "F1" and "100.00" give
        /// "F1\n100.00". It posts the signature to serverBase + "/esign" and returns the first
        /// reply element inside applet_veriImzalandi. A missing signature or a failed post both
        /// return the same generic error script, and a failed login returns an empty string.
        /// </summary>
        public String VeriImzala(string alias, String faturaNo, String toplamTutar, String serverBase)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }
            imzaliVeri = null;
            imzalanacakVeri = faturaNo + "\n" + toplamTutar;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/esign");

                    LinkedList<String> ll = conn.WriteObjects("YOLCUBERABER_FATURA_IPTAL", imzaliVeri);
                    return "applet_veriImzalandi('" + ll.ElementAt(0) + "')";
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "applet_veriImzalandi('Hata oluştu');";


        }

        /// <summary>
        /// Signs seven invoice objection fields joined by "\n" in fixed order and posts them to
        /// serverBase + "/dispatch". It returns the first reply element unchanged, so the server
        /// decides what script the client runs. A null aliciSatici throws NullReferenceException at
        /// the Equals below, outside any try, so it reaches the caller.
        /// </summary>
        public String FaturaItirazTalepKaydet(string alias, String faturaNo, String toplamTutar, String aliciSatici, String serverBase, String belgeNo, String belgeTarihi, String itirazYontemi, String saticiVknTckn)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzaliVeri = null;

            WebSocketLogger.GetLogger().Info("İtiraz Alias  :" + alias);
            WebSocketLogger.GetLogger().Info("İtiraz FaturaNo :" + faturaNo);
            WebSocketLogger.GetLogger().Info("İtiraz Tutar :" + toplamTutar);
            WebSocketLogger.GetLogger().Info("İtiraz Tutar İşlem Sahibi :" + aliciSatici);
            WebSocketLogger.GetLogger().Info("İtiraz Yontemi :" + itirazYontemi);
            WebSocketLogger.GetLogger().Info("Belge No :" + belgeNo);
            WebSocketLogger.GetLogger().Info("Belge Tarihi :" + belgeTarihi);

            // saticiVknTckn is only logged for "alici", but it is part of the signed text in every
            // case.
            if (aliciSatici.Equals("alici"))
            {
                WebSocketLogger.GetLogger().Info("Satıcı Vkn/Tckn :" + saticiVknTckn);
            }

            // Example: "F1", "10", "alici", "B1", "D1", "Y1", "123" join to
            // "F1\n10\nalici\nB1\nD1\nY1\n123"; the server must rebuild the same sequence to
            // verify it.
            imzalanacakVeri = faturaNo + "\n" + toplamTutar + "\n" + aliciSatici + "\n" + belgeNo + "\n" + belgeTarihi + "\n" + itirazYontemi + "\n" + saticiVknTckn;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_ITIRAZ_TALEP_KAYDET", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Fatura İtiraz Talebi Kaydedilemedi !');";
        }

        /// <summary>
        /// Lists objection requests within a range, signing a fixed sentence plus the range bounds.
        /// Empty bounds default to today's yyyyMMdd followed by "999999" for the end, and the
        /// yyyyMMdd of ten days earlier followed by "000000" for the start. Both bounds are 14
        /// characters, and the defaults are computed before login. A null start or end throws at
        /// Equals.
        /// </summary>
        public String FaturaItirazTalepListele(string alias, String serverBase, String start, String end)
        {

            WebSocketLogger.GetLogger().Info("İtiraz Alias  :" + alias);
            WebSocketLogger.GetLogger().Info("İtiraz serverBase :" + serverBase);
            WebSocketLogger.GetLogger().Info("Başlangıç Tarihi :" + start);
            WebSocketLogger.GetLogger().Info("Bitiş Tarihi :" + end);

            DateTime date = DateTime.Now;
            if (end.Equals(""))
            {
                end = String.Format("{0:yyyyMMdd}", date) + "999999";
            }
            if (start.Equals(""))
            {
                DateTime prev = date.AddDays(-10);
                start = String.Format("{0:yyyyMMdd}", prev) + "000000";
            }

            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzaliVeri = null;
            // The sentence, start and end are joined with "\n" and signed as one text; the server
            // must use this exact sentence to check it.
            imzalanacakVeri = "Adıma gelen fatura itiraz taleplerini ve oluşturduğum itiraz taleplerimi listelemek istiyorum\n" + start + "\n" + end;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_ITIRAZ_TALEP_LISTELE", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Fatura talepleri listelenemedi !');";

        }

        /// <summary>
        /// Signs the ETTN list and posts a reject command. ToString() without arguments uses
        /// indented formatting, so the signed text spans several lines; the same array ["a","b"]
        /// becomes the one-line ["a","b"] in the methods below that pass Formatting.None. Any
        /// change here changes the bytes the server verifies.
        /// </summary>
        public String FaturaItirazTalepReddet(string alias, JArray ettnList, String serverBase)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzalanacakVeri = ettnList.ToString();
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_ITIRAZ_TALEP_REDDET", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Seçilen talepler silenemedi. !');";
        }

        /// <summary>
        /// Signs the ETTN list in compact JSON, for example ["E1","E2"], and posts a delete
        /// command, returning the first reply element.
        /// </summary>
        public String FaturaItirazTalepSil(string alias, JArray ettnList, String serverBase)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzalanacakVeri = ettnList.ToString(Newtonsoft.Json.Formatting.None);
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_ITIRAZ_TALEP_SIL", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Seçilen talepler silenemedi. !');";
        }

        /// <summary>
        /// Same pattern as the delete call, with a command that accepts the selected objections.
        /// </summary>
        public String FaturaItirazTalepKabulEt(string alias, JArray ettnList, String serverBase)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzalanacakVeri = ettnList.ToString(Newtonsoft.Json.Formatting.None);
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_ITIRAZ_TALEP_KABUL_ET", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Seçilen faturaların itirazı kabul edilemedi. !');";
        }

        /// <summary>
        /// Signs the invoice number, total, initiator and seller number joined by "\n", and posts a
        /// cancel request record command to "/dispatch". saticiVknTckn is signed even when the
        /// initiator is not "alici".
        /// </summary>
        public String FaturaIptalTalepKaydet(string alias, String faturaNo, String toplamTutar, String aliciSatici, String saticiVknTckn, String serverBase)
        {
            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzaliVeri = null;

            WebSocketLogger.GetLogger().Info("İptal Alias  :" + alias);
            WebSocketLogger.GetLogger().Info("İptal FaturaNo :" + faturaNo);
            WebSocketLogger.GetLogger().Info("İptal Tutar :" + toplamTutar);
            WebSocketLogger.GetLogger().Info("İptal İslemi Baslatan :" + aliciSatici);
            if (aliciSatici.Equals("alici"))
            {
                WebSocketLogger.GetLogger().Info("Satıcı Vkn/Tckn :" + saticiVknTckn);
            }

            imzalanacakVeri = faturaNo + "\n" + toplamTutar + "\n" + aliciSatici + "\n" + saticiVknTckn;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_IPTAL_TALEP_KAYDET", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Fatura İptal Talebi Kaydedilemedi !');";
        }

        /// <summary>
        /// Same defaults as the objection list: an empty end becomes today plus "999999", and an
        /// empty start becomes ten days earlier plus "000000". A fixed cancel request sentence and
        /// the two bounds are signed and posted, and the first reply element is returned.
        /// </summary>
        public String FaturaIptalTalepListele(string alias, String serverBase, String start, String end)
        {
            DateTime date = DateTime.Now;
            if (end.Equals(""))
            {
                end = String.Format("{0:yyyyMMdd}", date) + "999999";
            }
            if (start.Equals(""))
            {
                DateTime prev = date.AddDays(-10);
                start = String.Format("{0:yyyyMMdd}", prev) + "000000";
            }

            if (!TerminalLogin(alias))
            {
                return "";
            }

            imzaliVeri = null;
            imzalanacakVeri = "Adıma gelen fatura iptal taleplerini ve oluşturduğum iptal taleplerimi listelemek istiyorum\n" + start + "\n" + end;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            try
            {
                ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                LinkedList<String> ll = conn.WriteObjects("FATURA_IPTAL_TALEP_LISTELE", imzaliVeri);
                return ll.ElementAt(0);
            }
            catch (Exception ex)
            {
                WebSocketLogger.GetLogger().Error(ex.Message, ex);
            }

            return "hataDialog('Fatura talepleri listelenemedi !');";
        }

        /// <summary>
        /// Signs the fixed text "test" and returns the structure built by SignDataCallback, or null
        /// when login fails or no signature arrives.
        /// </summary>
        public byte[] Test1()
        {
            if (!TerminalLogin(""))
            {
                return null;
            }
            imzalanacakVeri = "test";
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes("test"), this.SignDataCallback);

            return imzaliVeri;
        }

        /// <summary>
        /// Signs compact ETTN JSON plus "\n" and the initiator, for example ["E1"] and "alici" give
        /// ["E1"]\nalici, and posts it to "/dispatch". Unlike the objection methods, a failed login
        /// returns an error dialog here instead of an empty string.
        /// </summary>
        public String FaturaIptalTalepKabulEt(string alias, JArray ettnList, String serverBase, String aliciSatici)
        {
            if (!TerminalLogin(alias))
            {
                return "hataDialog('Seçilen faturalar iptal edilemedi. !');";
            }

            imzalanacakVeri = ettnList.ToString(Newtonsoft.Json.Formatting.None) + "\n" + aliciSatici;
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_IPTAL_FATURAIPTAL", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Seçilen faturalar iptal edilemedi. !');";
        }

        /// <summary>
        /// Same signed text layout as the cancel accept call, posted with a reject command; a
        /// failed login also returns an error dialog.
        /// </summary>
        public String FaturaIptalTalepReddet(string alias, JArray ettnList, String serverBase, String aliciSatici)
        {
            if (!TerminalLogin(alias))
            {
                return "hataDialog('Seçilen talepler reddedilemedi. !');";
            }

            imzalanacakVeri = ettnList.ToString(Newtonsoft.Json.Formatting.None) + "\n" + aliciSatici;
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_IPTAL_TALEP_REDDET", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Seçilen talepler reddedilemedi. !');";
        }

        /// <summary>
        /// Same signed text layout again, posted with a delete command; failures of login, signing
        /// or posting all return the same error dialog.
        /// </summary>
        public String FaturaIptalTalepSil(string alias, JArray ettnList, String serverBase, String aliciSatici)
        {
            if (!TerminalLogin(alias))
            {
                return "hataDialog('Seçilen talepler silenemedi. !');";
            }

            imzalanacakVeri = ettnList.ToString(Newtonsoft.Json.Formatting.None) + "\n" + aliciSatici;
            imzaliVeri = null;
            SignerUtils.SignData(ESignerManager.GetInstance(), System.Text.Encoding.UTF8.GetBytes(imzalanacakVeri), this.SignDataCallback);

            if (imzaliVeri != null)
            {
                try
                {
                    ServletURLConnection conn = new ServletURLConnection(serverBase + "/dispatch");

                    LinkedList<String> ll = conn.WriteObjects("FATURA_IPTAL_TALEPSIL", imzaliVeri);
                    return ll.ElementAt(0);
                }
                catch (Exception ex)
                {
                    WebSocketLogger.GetLogger().Error(ex.Message, ex);
                }
            }

            return "hataDialog('Seçilen talepler silenemedi. !');";
        }

        #endregion


        public void Destroy(){
        }



    }
}
