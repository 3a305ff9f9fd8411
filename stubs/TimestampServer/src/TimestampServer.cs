// Stands in for the network timestamp authority (RFC 3161 over HTTP) that the signing API's
// TSClient and the apps' "ts.host" setting point at. It listens on 127.0.0.1 only, makes a fresh
// RSA key and a self-issued timestamping certificate at start, and answers every
// application/timestamp-query with a token made by BouncyCastle's TSP generator over the
// request's own imprint, the current time and a new serial number.
using System;
using System.IO;
using System.Net;
using System.Threading;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace TimestampServer
{
    public sealed class TimestampServer : IDisposable
    {
        /// <summary>Policy under which the stand-in issues its tokens (an OID of the example arc).</summary>
        public const string PolicyOid = "2.999.3161.1";

        private readonly HttpListener mListener = new HttpListener();
        private readonly TimeStampResponseGenerator mResponseGenerator;
        private long mSerial;

        /// <summary>The certificate that signs the tokens (made at start).</summary>
        public X509Certificate Certificate { get; }

        /// <summary>The address to put in the clients' settings, e.g. http://127.0.0.1:8318/.</summary>
        public string Url { get; }

        public TimestampServer(int aPort)
        {
            SecureRandom random = new SecureRandom();
            RsaKeyPairGenerator kpg = new RsaKeyPairGenerator();
            kpg.Init(new KeyGenerationParameters(random, 2048));
            AsymmetricCipherKeyPair keyPair = kpg.GenerateKeyPair();

            X509V3CertificateGenerator cg = new X509V3CertificateGenerator();
            X509Name name = new X509Name("CN=Stand-in Timestamp Authority, O=Security tests");
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
            cg.SetIssuerDN(name);
            cg.SetSubjectDN(name);
            cg.SetNotBefore(DateTime.UtcNow.AddMinutes(-5));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(keyPair.Public);
            cg.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
            Certificate = cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", keyPair.Private, random));

            TimeStampTokenGenerator tokenGenerator = new TimeStampTokenGenerator(keyPair.Private, Certificate, TspAlgorithms.Sha256, PolicyOid);
            tokenGenerator.SetCertificates(CollectionUtilities.CreateStore(new[] { Certificate }));
            mResponseGenerator = new TimeStampResponseGenerator(tokenGenerator, TspAlgorithms.Allowed);

            Url = "http://127.0.0.1:" + aPort + "/";
            mListener.Prefixes.Add(Url);
            mListener.Start();
            new Thread(Serve) { IsBackground = true, Name = "TimestampServer" }.Start();
        }

        private void Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = mListener.GetContext(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception ex) { Console.Error.WriteLine("TimestampServer: " + ex.Message); }
            }
        }

        private void Answer(HttpListenerContext aContext)
        {
            HttpListenerResponse response = aContext.Response;
            if (aContext.Request.HttpMethod != "POST")
            {
                response.StatusCode = 405;
                response.Close();
                return;
            }
            MemoryStream body = new MemoryStream();
            aContext.Request.InputStream.CopyTo(body);

            TimeStampResponse tsResponse;
            try
            {
                TimeStampRequest request = new TimeStampRequest(body.ToArray());
                BigInteger serial = BigInteger.ValueOf(Interlocked.Increment(ref mSerial));
                tsResponse = mResponseGenerator.Generate(request, serial, DateTime.UtcNow);
            }
            catch (Exception ex)
            {
                // A request that can't be parsed still gets an RFC 3161 answer (status rejection).
                tsResponse = mResponseGenerator.GenerateFailResponse(Org.BouncyCastle.Asn1.Cmp.PkiStatus.Rejection,
                    Org.BouncyCastle.Asn1.Cmp.PkiFailureInfo.BadDataFormat, ex.Message);
            }
            byte[] encoded = tsResponse.GetEncoded();
            response.ContentType = "application/timestamp-reply";
            response.ContentLength64 = encoded.Length;
            response.OutputStream.Write(encoded, 0, encoded.Length);
            response.Close();
        }

        public void Dispose()
        {
            mListener.Close();
        }

        /// <summary>Usage: TimestampServer.exe [port] (default 8318). Runs until killed.</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8318;
            using (TimestampServer server = new TimestampServer(port))
            {
                Console.WriteLine("Timestamp authority stand-in listening on " + server.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
