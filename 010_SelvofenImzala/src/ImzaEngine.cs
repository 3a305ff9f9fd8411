/*
 * Builds an XML training notification from an ISG request, hands it to the signing form and
 * reports whether signing succeeded. IsgImzala assembles an EgitimDVO/egitimBildirim document
 * field by field, serializes it to a string, and, when sha256 is set, swaps that string for the
 * lowercase hex SHA-256 of its UTF-8 bytes before signing. KartTakiliMi forwards a card-presence
 * check to the form, and the two hash helpers turn XML or digests into text.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Text;
using Selvofen.Imzala.Forms;
using System.IO;
using Selvofen.Imzala.Models;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Linq;

namespace Selvofen.Imzala
{
    public static class ImzaEngine
    {

        /// <summary>
        /// Writes the element with no declaration and no indentation, so the hashed bytes are the
        /// compact markup only; any exception is printed and an empty string is returned instead of
        /// a hash.
        /// </summary>
        private static string GenerateMessageBodyHash(XElement MessageBody)
        {
            var messageBodyHash = string.Empty;
            try
            {
                using (var messageBodyMs = new MemoryStream())
                {
                    var xmlWriterSetting = new XmlWriterSettings();
                    xmlWriterSetting.OmitXmlDeclaration = true;
                    xmlWriterSetting.Indent = false;
                    using (var messageBodywriter = XmlWriter.Create(messageBodyMs, xmlWriterSetting))
                    {
                        MessageBody.WriteTo(messageBodywriter);
                        messageBodywriter.Flush();
                        // Writing leaves the stream at its end, so it is rewound first; without
                        // this the digest would cover zero bytes.
                        messageBodyMs.Position = 0;
                        var sha256sum = new SHA256Managed();
                        messageBodyHash = Convert.ToBase64String(sha256sum.ComputeHash(messageBodyMs));
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return messageBodyHash;
        }

        private static string bytesToHex(byte[] digest)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < digest.Length; ++i)
            {
                // Adding 0x100 forces three hex digits so that dropping the first gives a
                // zero-padded pair: 0x0A becomes 0x10A, "10A", then "0A".
                var b = (digest[i] & 0xFF) + 0x100;

                sb.Append(b.ToString("X").Substring(1));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns false both when no card is reported and when the check throws; in the latter
        /// case the exception message overwrites hata.txt in the current directory.
        /// </summary>
        public static bool KartTakiliMi()
        {
            bool result = false;           
            
            try
            {
                result = FrmImzala.KartTakiliMi();               
            }
            catch (Exception ex)
            {
                File.WriteAllText("hata.txt", ex.Message);
            }
            return result;
        }

        public static ImzalaResponse IsgImzala(IsgCokluImzalaRequest request, bool sha256 = false)
        {
            var response = new ImzalaResponse();

            var doc = new XmlDocument();

            // DocumentElement is still null here, so the declaration becomes the first node and
            // the root appended later follows it.
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            XmlElement root = doc.DocumentElement;
            doc.InsertBefore(xmldecl, root);

            var EgitimDVO = doc.CreateElement(string.Empty, "EgitimDVO", string.Empty);

            var egitimBildirim = doc.CreateElement(string.Empty, "egitimBildirim", string.Empty);

            var belgeTipi = doc.CreateElement(string.Empty, "belgeTipi", string.Empty);
            var belgeTipiText = doc.CreateTextNode(request.BelgeTipi.ToString());
            belgeTipi.AppendChild(belgeTipiText);
            egitimBildirim.AppendChild(belgeTipi);

            var isgProfTckNo = doc.CreateElement(string.Empty, "isgProfTckNo", string.Empty);
            var isgProfTckNoText = doc.CreateTextNode(request.IsgProfTCKimlikNo.ToString());
            isgProfTckNo.AppendChild(isgProfTckNoText);
            egitimBildirim.AppendChild(isgProfTckNo);

            var calisanObject = doc.CreateElement(string.Empty, "calisanObject", string.Empty);
            // Each employee ID becomes its own calisanTckNo child, in request order; an empty list
            // leaves calisanObject with no children.
            foreach (var item in request.CalisanTCKimlikNo)
            {
                var calisanTckNo = doc.CreateElement(string.Empty, "calisanTckNo", string.Empty);
                var calisanTckNoText = doc.CreateTextNode(item.ToString());
                calisanTckNo.AppendChild(calisanTckNoText);
                calisanObject.AppendChild(calisanTckNo);
            }
            egitimBildirim.AppendChild(calisanObject);

            var egitimObject = doc.CreateElement(string.Empty, "egitimObject", string.Empty);
            // Each training item adds a code and duration pair directly under egitimObject, so the
            // pairs for several items sit side by side with no wrapper per item.
            foreach (var item in request.Egitim)
            {
                var egitimKoduId = doc.CreateElement(string.Empty, "egitimKoduId", string.Empty);
                var egitimKoduIdText = doc.CreateTextNode(item.KoduId.ToString());
                egitimKoduId.AppendChild(egitimKoduIdText);
                egitimObject.AppendChild(egitimKoduId);

                var egitimSuresi = doc.CreateElement(string.Empty, "egitimSuresi", string.Empty);
                // The duration is formatted with the invariant culture and always carries a
                // decimal point: 8 becomes "8.0", while 1.5 stays "1.5".
                var egitimSuresiText = doc.CreateTextNode(item.Suresi.ToString(CultureInfo.InvariantCulture).Contains(".") ? item.Suresi.ToString(CultureInfo.InvariantCulture) : item.Suresi.ToString(CultureInfo.InvariantCulture) + ".0");
                egitimSuresi.AppendChild(egitimSuresiText);
                egitimObject.AppendChild(egitimSuresi);
            }

            egitimBildirim.AppendChild(egitimObject);

            var egitimTarihi = doc.CreateElement(string.Empty, "egitimTarihi", string.Empty);
            var egitimTarihiText = doc.CreateTextNode(request.EgitimTarihi.ToString());
            egitimTarihi.AppendChild(egitimTarihiText);
            egitimBildirim.AppendChild(egitimTarihi);

            var egitimYer = doc.CreateElement(string.Empty, "egitimYer", string.Empty);
            var egitimYerText = doc.CreateTextNode(request.EgitimYer.ToString());
            egitimYer.AppendChild(egitimYerText);
            egitimBildirim.AppendChild(egitimYer);

            var egitimTur = doc.CreateElement(string.Empty, "egitimTur", string.Empty);
            var egitimTurText = doc.CreateTextNode(request.EgitimTur.ToString());
            egitimTur.AppendChild(egitimTurText);
            egitimBildirim.AppendChild(egitimTur);

            var sgkTescilNo = doc.CreateElement(string.Empty, "sgkTescilNo", string.Empty);
            var sgkTescilNoText = doc.CreateTextNode(request.SgkTescilNo.ToString());
            sgkTescilNo.AppendChild(sgkTescilNoText);
            egitimBildirim.AppendChild(sgkTescilNo);

            var egiticiTckNo = doc.CreateElement(string.Empty, "egiticiTckNo", string.Empty);
            var egiticiTckNoText = doc.CreateTextNode(request.EgiticiTcKimlikNo.ToString());
            egiticiTckNo.AppendChild(egiticiTckNoText);
            egitimBildirim.AppendChild(egiticiTckNo);

            EgitimDVO.AppendChild(egitimBildirim);
            doc.AppendChild(EgitimDVO);

            // The XML text produced here is what gets signed, unless the sha256 branch below
            // replaces it.
            string xmlString = "";
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            using (XmlWriter xw = XmlWriter.Create(sw))
            {
                doc.WriteTo(xw);
                xw.Flush();
                xmlString = sw.GetStringBuilder().ToString(); // Your XML
            }

            // With sha256 set, the form receives a 64-character lowercase hex digest of the UTF-8
            // XML rather than the XML itself; bytesToHex yields uppercase, hence the ToLower.
            if (sha256)
            {
                using (var sha256Hash = SHA256.Create())
                {
                    var sha256sum = new SHA256Managed();
                    byte[] bytes = sha256sum.ComputeHash(System.Text.Encoding.UTF8.GetBytes(xmlString));
                    xmlString = bytesToHex(bytes).ToLower();
                }
            }

            // IslemYap runs the signing form; any result other than OK counts as failure, and the
            // form's SignResult message is returned either way.
            var frm = new FrmImzala(xmlString, true);
            if (frm.IslemYap() != System.Windows.Forms.DialogResult.OK)
            {
                response.Status = false;
                response.Message = frm.SignResult.msj;
                return response;
            }
            else
            {
                response.Status = true;
                response.Message = frm.SignResult.msj;
                response.Status = true;
                return response;
            }
        }
    }
}
