// Stands in for a certification authority's revocation services that certificates name in their
// authority-information-access (OCSP) and CRL-distribution-point extensions, and that the
// certificate validation policy can point at. It listens on 127.0.0.1 only, for one CA whose
// certificate and private key it is given, and answers from its own list of revoked serial
// numbers: an OCSP request (POST, application/ocsp-request) gets a response signed with the CA
// key by BouncyCastle's OCSP generator; GET .../crl gets a CRL of the list, made and signed with
// the CA key at the time of the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Ocsp;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Extension;

namespace RevocationServer
{
    public sealed class RevocationServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly X509Certificate mCaCertificate;
        private readonly AsymmetricKeyParameter mCaKey;
        private readonly string mSignatureAlgorithm;
        private readonly Dictionary<BigInteger, DateTime> mRevoked = new Dictionary<BigInteger, DateTime>();

        /// <summary>The OCSP address to put in certificates or settings, e.g. http://127.0.0.1:8089/.</summary>
        public string OcspUrl { get; }

        /// <summary>The CRL address, e.g. http://127.0.0.1:8089/crl.</summary>
        public string CrlUrl { get; }

        public RevocationServer(int aPort, X509Certificate aCaCertificate, AsymmetricKeyParameter aCaKey)
        {
            mCaCertificate = aCaCertificate;
            mCaKey = aCaKey;
            mSignatureAlgorithm = aCaKey is ECPrivateKeyParameters ? "SHA256WITHECDSA" : "SHA256WITHRSA";
            OcspUrl = "http://127.0.0.1:" + aPort + "/";
            CrlUrl = OcspUrl + "crl";
            mListener.Prefixes.Add(OcspUrl);
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "RevocationServer" }.Start();
        }

        /// <summary>Adds a serial number to the list of revoked certificates, revoked now.</summary>
        public void Revoke(BigInteger aSerialNumber)
        {
            // The revocation time recorded here is the moment Revoke is called, and the CRL and
            // OCSP answers always give the reason as unspecified. A real CA's service reports the
            // time and reason it recorded when it revoked the certificate.
            lock (mRevoked)
                mRevoked[aSerialNumber] = DateTime.UtcNow;
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine("RevocationServer: " + ex.Message); }
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            HttpListenerRequest request = aContext.Request;
            HttpListenerResponse response = aContext.Response;
            byte[] encoded;
            if (request.HttpMethod == "GET" && request.Url.AbsolutePath.TrimEnd('/').EndsWith("/crl"))
            {
                encoded = MakeCrl().GetEncoded();
                response.ContentType = "application/pkix-crl";
            }
            else if (request.HttpMethod == "POST")
            {
                MemoryStream body = new MemoryStream();
                request.InputStream.CopyTo(body);
                encoded = MakeOcspResponse(body.ToArray()).GetEncoded();
                response.ContentType = "application/ocsp-response";
            }
            else
            {
                response.StatusCode = 404;
                response.Close();
                return;
            }
            response.ContentLength64 = encoded.Length;
            response.OutputStream.Write(encoded, 0, encoded.Length);
            response.Close();
        }

        private X509Crl MakeCrl()
        {
            // The CRL is made and signed anew on each GET, valid for one day, with a CRL number
            // taken from the clock's ticks. A real CA publishes CRLs it has issued at its own
            // intervals, whereas here two fetches can differ in thisUpdate and number.
            DateTime now = DateTime.UtcNow;
            X509V2CrlGenerator generator = new X509V2CrlGenerator();
            generator.SetIssuerDN(mCaCertificate.SubjectDN);
            generator.SetThisUpdate(now);
            generator.SetNextUpdate(now.AddDays(1));
            lock (mRevoked)
            {
                foreach (KeyValuePair<BigInteger, DateTime> entry in mRevoked)
                    generator.AddCrlEntry(entry.Key, entry.Value, CrlReason.Unspecified);
            }
            generator.AddExtension(X509Extensions.AuthorityKeyIdentifier, false, X509ExtensionUtilities.CreateAuthorityKeyIdentifier(mCaCertificate));
            generator.AddExtension(X509Extensions.CrlNumber, false, new CrlNumber(BigInteger.ValueOf(now.Ticks)));
            return generator.Generate(new Asn1SignatureFactory(mSignatureAlgorithm, mCaKey));
        }

        private OcspResp MakeOcspResponse(byte[] aRequest)
        {
            OCSPRespGenerator responseGenerator = new OCSPRespGenerator();
            OcspReq ocspRequest;
            try
            {
                ocspRequest = new OcspReq(aRequest);
            }
            catch (Exception)
            {
                return responseGenerator.Generate(OCSPRespGenerator.MalformedRequest, null);
            }
            BasicOcspRespGenerator generator = new BasicOcspRespGenerator(mCaCertificate.GetPublicKey());
            foreach (Req single in ocspRequest.GetRequestList())
            {
                CertificateID id = single.GetCertID();
                CertificateStatus status;
                DateTime revokedAt;
                bool revoked;
                lock (mRevoked)
                    revoked = mRevoked.TryGetValue(id.SerialNumber, out revokedAt);
                if (!id.MatchesIssuer(mCaCertificate))
                    status = new UnknownStatus();
                else if (revoked)
                    status = new RevokedStatus(revokedAt, CrlReason.Unspecified);
                else
                    status = CertificateStatus.Good;
                generator.AddResponse(id, status, DateTime.UtcNow, DateTime.UtcNow.AddDays(1), null);
            }
            BasicOcspResp basic = generator.Generate(new Asn1SignatureFactory(mSignatureAlgorithm, mCaKey), new[] { mCaCertificate }, DateTime.UtcNow);
            return responseGenerator.Generate(OCSPRespGenerator.Successful, basic);
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>
        /// Usage: RevocationServer.exe port ca-cert.pem ca-key.pem [revoked-serial ...] (serial
        /// numbers in decimal). Runs until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("Usage: RevocationServer.exe port ca-cert.pem ca-key.pem [revoked-serial ...]");
                Environment.Exit(2);
            }
            X509Certificate caCertificate = new X509CertificateParser().ReadCertificate(File.ReadAllBytes(args[1]));
            object key;
            using (TextReader reader = File.OpenText(args[2]))
                key = new PemReader(reader).ReadObject();
            AsymmetricKeyParameter caKey = key is AsymmetricCipherKeyPair pair ? pair.Private : (AsymmetricKeyParameter)key;
            using (RevocationServer server = new RevocationServer(int.Parse(args[0]), caCertificate, caKey))
            {
                for (int i = 3; i < args.Length; i++)
                    server.Revoke(new BigInteger(args[i]));
                Console.WriteLine("OCSP responder stand-in on " + server.OcspUrl + ", CRL on " + server.CrlUrl);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
