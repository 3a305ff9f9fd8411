using System;
using System.IO;
using System.Net;
using System.Text;
using tr.gov.galrebex.renvevik.esya.api.cmssignature;

namespace TalleZo
{
    /// <summary>
    /// Signer yada MobilSign kullanırken bunun FilePath veya Byte[] gönderilmesi gerekir.
    /// İstenilen durumlar için Content nesneleri factory metotlar ile oluşturabilirsiniz.
    /// </summary>
    public class Content
    {
        protected Content()
        {

        }
        /// <summary>
        /// Content new'lemek için paramtereli ctor
        /// </summary>
        public Content(byte[] bytes)
        {
            // Null is rejected here, but the FileInfo constructor has no such check.
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }
            SignableContent = new SignableByteArray(bytes);
        }

        /// <summary>
        /// Content new'lemek için paramtereli ctor
        /// </summary>
        public Content(FileInfo file)
        {
            SignableContent = new SignableFile(file);
        }
        
        
        /// <summary>
        /// Metotlarda istenen tip
        /// </summary>
        public ISignable SignableContent { get; set; }


        /// <summary>
        /// İşaretlenebilir içerik ile ilgili DigestAlg ile hash alır.
        /// </summary>
        /// <param name="algorithm">Hash bilgisi alınacak olan DigestAlgorithms tipinde değer veriniz</param>
        public byte[] GetDigest(DigestAlgorithms algorithm)
        {
            // The algorithm must map to a digest object, otherwise an ArgumentException names it.
            var alg = algorithm.GetDigestAlgorithmObject();
            if (alg == null)
            {
                throw new ArgumentException("´" + algorithm + "` algoritması bulunamadı.");
            }
            // For a ContentFileDigest this returns the stored bytes whatever algorithm is asked
            // for.
            return SignableContent.getMessageDigest(alg);
        }

        public byte[] GetData()
        {
            // Throws NotImplementedException when the content holds only a digest.
            return SignableContent.getContentData();
        }

        /// <summary>
        /// Url'den content nesnesi oluşturur. Bu içerik için WebClient kullanılır.
        /// </summary>
        /// <param name="url">Url</param>
        /// <returns>Content</returns>
        public static Content CreateFromUrl(string url)
        {
            // The whole response is buffered in memory. WebClient throws WebException on download
            // errors.
            byte[] data = null;
            using (WebClient client = new WebClient())
            {
                data = client.DownloadData(url);
            }
            return new Content(data);
        }

        /// <summary>
        /// Dosyadan ya da Dosya Yolundan content nesnesi oluşturur.
        /// </summary>
        /// <param name="filePath">Dosya yolu</param>
        /// <returns>Content</returns>
        public static Content CreateFromFilePath(string filePath)
        {
            // The path is not checked for existence here.
            return new Content(new FileInfo(filePath));
        }


        /// <summary>
        /// Base64string verilerini content nesnesi olarak oluşturur.
        /// </summary>
        /// <param name="base64string">BASE64 String Data</param>
        /// <returns>Content</returns>
        public static Content ContentFromBase64String(string base64string)
        {
            if (base64string == null)
            {
                throw new ArgumentNullException(nameof(base64string));
            }
            return new Content(Convert.FromBase64String(base64string));
        }

        /// <summary>
        /// Metin verilerinden content nesnesi oluşturur.
        /// </summary>
        /// <param name="content">Metin</param>
        /// <returns>Content</returns>
        public static Content ContentFromString(string content)
        {
            if (content == null)
            {
                throw new ArgumentNullException(nameof(content));
            }
            // Encoding.Default is the system ANSI code page, so the same string can give different
            // bytes, and different digests, on machines with different settings.
            return new Content(Encoding.Default.GetBytes(content));
        }

        /// <summary>
        /// Byte[] tipindeki içerikten Content nesnesi oluşturur.
        /// </summary>
        /// <param name="content">byte[]</param>
        /// <returns>Content</returns>
        public static Content ContentFromByteArray(byte[] content)
        {
            return new Content(content);
        }

        /// <summary>
        /// Stream tipindeki verilerden Content nesnesi oluşturur.
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <returns>Content</returns>
        public static Content ContentFromStream(Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                // Copies from the stream's current position to its end. The caller's stream is not
                // disposed.
                stream.CopyTo(memoryStream);
                return new Content(memoryStream.ToArray());
            }
        }

        /// <summary>
        /// Byte[] tipindeki digest değerinden ISignable implemente edilmiş bir sınıf değerini kullandırabilmek için ContentFileDigest sınıfı döner
        /// </summary>
        /// <param name="digest">byte[]</param>
        /// <returns>ContentFileDigest</returns>
        public static ContentFileDigest ContentFromDigest(byte[] digest)
        {
            // The bytes are treated as a ready digest, not as content to be hashed.
            return new ContentFileDigest(digest);
        }

        /// <summary>
        /// base64string tipindeki digest değerinden ISignable implemente edilmiş bir sınıf değerini kullandırabilmek için ContentFileDigest sınıfı döner
        /// </summary>
        /// <param name="digest">string</param>
        /// <returns>ContentFileDigest</returns>
        public static ContentFileDigest ContentFromDigest(string digest)
        {
            // Input that is not valid Base64 throws FormatException.
            return new ContentFileDigest(Convert.FromBase64String(digest));
        }
    }
}
