/*
 * Builds an RFC 3161 query with BouncyCastle, posts it over HTTP and checks the reply against that
 * same query before handing it back. timestamp uses the settings stored by setDefaultSettings, so
 * that call has to come first or request throws; request is static and internal, so other code of
 * the assembly can pass its own settings. Failures during the exchange and the check come out as
 * ESYAException, keeping the original exception as the cause.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using tr.gov.galrebex.renvevik.esya.api.asn.pkixtsp;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.infra.tsclient
{
    /// <summary>
    /// RFC 3161 client: posts a time-stamp query for a message imprint to the server of the
    /// settings and checks the answer against the query. A customer id other than 0 is sent with
    /// its password as HTTP basic authentication.
    /// </summary>
    public class TSClient
    {
        private TSSettings mDefaultSettings;

        public TSClient()
        { }

        public void setDefaultSettings(TSSettings aSettings)
        {
            mDefaultSettings = aSettings;
        }

        /// <summary>
        /// Time-stamps a digest made with the settings' digest algorithm (SHA-256 when it is null).
        /// </summary>
        public ETimeStampResponse timestamp(byte[] aDigest)
        {
            // GetEncoded turns the checked BouncyCastle response back into bytes, which is the
            // form ETimeStampResponse is built from.
            return new ETimeStampResponse(request(aDigest, mDefaultSettings).GetEncoded());
        }

        internal static TimeStampResponse request(byte[] aDigest, TSSettings aSettings)
        {
            if (aSettings == null)
                throw new ESYAException("Zaman damgası sunucusu ayarları verilmemiş.");
            DigestAlg digestAlg = aSettings.getDigestAlg() ?? DigestAlg.SHA256;

            TimeStampRequestGenerator generator = new TimeStampRequestGenerator();
            // Asks the server to put its signing certificate in the token.
            generator.SetCertReq(true);
            // A fresh 64-bit random nonce per query; Validate later checks that the token repeats
            // it, which ties the answer to this query.
            BigInteger nonce = new BigInteger(64, new SecureRandom());
            TimeStampRequest tsRequest = generator.Generate(digestAlg.getOID(), aDigest, nonce);
            byte[] query = tsRequest.GetEncoded();

            try
            {
                HttpWebRequest http = (HttpWebRequest)WebRequest.Create(aSettings.getHostUrl());
                http.Method = "POST";
                http.ContentType = "application/timestamp-query";
                http.Timeout = aSettings.getTimeOutMs();
                // A customer id of 0 means no Authorization header is sent at all.
                if (aSettings.getCustomerID() != 0)
                {
                    // For id 42 and password "pw" this is "42:pw", sent as "Basic NDI6cHc=".
                    string credentials = aSettings.getCustomerID() + ":" + aSettings.getCustomerPassword();
                    http.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials));
                }
                // ContentLength has to be set before the request stream is opened and written.
                http.ContentLength = query.Length;
                using (Stream body = http.GetRequestStream())
                    body.Write(query, 0, query.Length);

                byte[] answer;
                using (WebResponse webResponse = http.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    // The whole body is copied into memory, because TimeStampResponse parses from
                    // a byte array.
                    MemoryStream buffer = new MemoryStream();
                    stream.CopyTo(buffer);
                    answer = buffer.ToArray();
                }

                TimeStampResponse tsResponse = new TimeStampResponse(answer);
                tsResponse.Validate(tsRequest);
                // A refusal from the server still passes Validate but carries no token, so the
                // server's status text goes into the message.
                if (tsResponse.TimeStampToken == null)
                    throw new ESYAException("Zaman damgası alınamadı: " + tsResponse.GetStatusString());
                return tsResponse;
            }
            catch (ESYAException)
            {
                // Lets the ESYAException thrown above pass without being wrapped a second time.
                throw;
            }
            catch (Exception e)
            {
                // Web errors and parse or Validate failures become ESYAException here, with the
                // cause kept.
                throw new ESYAException("Zaman damgası alınamadı: " + e.Message, e);
            }
        }
    }
}
