using System;
using tr.gov.galrebex.renvevik.esya.api.common.util;
using tr.gov.galrebex.renvevik.esya.api.crypto.alg;

namespace tr.gov.galrebex.renvevik.esya.api.asn.profile
{
    /// <summary>
    /// A Turkish electronic-signature profile as a signature policy: policy OID, the digest of the
    /// policy document (algorithm and value) and its URI. These identifiers are not part of this
    /// library; they are read from the application's appSettings under
    /// "TurkishESigProfile.&lt;name&gt;.PolicyOID", ".PolicyDigestAlg" (a DigestAlg name such as
    /// "SHA-256"), ".PolicyDigest" (base64) and ".PolicyURI". A value that is not set is null.
    /// </summary>
    public class TurkishESigProfile
    {
        public static readonly TurkishESigProfile P4_1 = new TurkishESigProfile("P4_1");

        private readonly string mName;

        private TurkishESigProfile(string aName)
        {
            mName = aName;
        }

        public string getName()
        {
            return mName;
        }

        /// <summary>
        /// Dotted object identifier of the signature policy.
        /// </summary>
        public string getPolicyOID()
        {
            return setting("PolicyOID");
        }

        public DigestAlg getPolicyDigestAlg()
        {
            string name = setting("PolicyDigestAlg");
            return name == null ? null : DigestAlg.fromName(name);
        }

        public byte[] getPolicyDigest()
        {
            string digest = setting("PolicyDigest");
            return digest == null ? null : Convert.FromBase64String(digest);
        }

        public string getURI()
        {
            return setting("PolicyURI");
        }

        private string setting(string aItem)
        {
            return AppSettings.get("TurkishESigProfile." + mName + "." + aItem);
        }

        public override string ToString()
        {
            return mName;
        }
    }
}
