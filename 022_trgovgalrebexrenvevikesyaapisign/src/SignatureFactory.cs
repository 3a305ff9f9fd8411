using System.IO;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.cmssignature.signature;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.signature.impl;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Makes and reads signature containers. A stream is read to its end before returning, so the
    /// caller may close it at once. What can't be read throws SignatureException (the cause inside).
    /// </summary>
    public static class SignatureFactory
    {
        /// <summary>The format is told by the content: "%PDF" is PAdES, '&lt;' XAdES, anything else CAdES.</summary>
        public static SignatureContainer readContainer(Stream aStream, Context aContext)
        {
            byte[] content = readAll(aStream);
            return read(detect(content), content, aContext);
        }

        public static SignatureContainer readContainer(SignatureFormat aFormat, Stream aStream, Context aContext)
        {
            return read(aFormat, readAll(aStream), aContext);
        }

        /// <summary>An empty container; a PAdES one has no PDF to sign, so use readContainer over the PDF.</summary>
        public static SignatureContainer createContainer(SignatureFormat aFormat, Context aContext)
        {
            LicenseUtil.checkLicense();
            switch (aFormat)
            {
                case SignatureFormat.CAdES:
                    return new CAdESContainer(aContext);
                case SignatureFormat.XAdES:
                    return new XAdESContainer(null, aContext);
                default:
                    return new PAdESContainer(null, aContext);
            }
        }

        private static SignatureContainer read(SignatureFormat aFormat, byte[] aContent, Context aContext)
        {
            LicenseUtil.checkLicense();
            try
            {
                switch (aFormat)
                {
                    case SignatureFormat.CAdES:
                        return new CAdESContainer(new BaseSignedData(aContent), aContext);
                    case SignatureFormat.XAdES:
                        XmlDocument document = new XmlDocument { PreserveWhitespace = true };
                        document.Load(new MemoryStream(aContent));
                        return new XAdESContainer(document, aContext);
                    default:
                        new iTextSharp.text.pdf.PdfReader(aContent).Close();
                        return new PAdESContainer(aContent, aContext);
                }
            }
            catch (System.Exception e)
            {
                throw new SignatureException(e);
            }
        }

        private static SignatureFormat detect(byte[] aContent)
        {
            int i = 0;
            while (i < aContent.Length && (char.IsWhiteSpace((char)aContent[i]) || aContent[i] == 0xEF || aContent[i] == 0xBB || aContent[i] == 0xBF))
                i++;
            if (aContent.Length >= i + 4 && aContent[i] == '%' && aContent[i + 1] == 'P' && aContent[i + 2] == 'D' && aContent[i + 3] == 'F')
                return SignatureFormat.PAdES;
            return i < aContent.Length && aContent[i] == '<' ? SignatureFormat.XAdES : SignatureFormat.CAdES;
        }

        private static byte[] readAll(Stream aStream)
        {
            MemoryStream buffer = new MemoryStream();
            aStream.CopyTo(buffer);
            return buffer.ToArray();
        }
    }
}
