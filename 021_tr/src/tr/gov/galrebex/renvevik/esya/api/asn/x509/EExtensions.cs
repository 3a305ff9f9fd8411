using Extension = tr.gov.galrebex.renvevik.esya.asn.x509.Extension;
using Extensions = tr.gov.galrebex.renvevik.esya.asn.x509.Extensions;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// Extensions of a certificate over the generated Extensions (null when the certificate has
    /// none).
    /// </summary>
    public class EExtensions
    {
        internal const string OID_KEY_USAGE = "2.5.29.15";

        private readonly Extensions mExtensions;

        public EExtensions(Extensions aExtensions)
        {
            mExtensions = aExtensions;
        }

        public Extensions getObject()
        {
            return mExtensions;
        }

        /// <summary>
        /// Null when the certificate has no key-usage extension.
        /// </summary>
        public EKeyUsage getKeyUsage()
        {
            byte[] value = getExtensionValue(OID_KEY_USAGE);
            return value == null ? null : new EKeyUsage(value);
        }

        /// <summary>
        /// The DER inside extnValue of the extension with this object identifier, or null.
        /// </summary>
        internal byte[] getExtensionValue(string aOid)
        {
            if (mExtensions == null || mExtensions.elements == null)
                return null;
            foreach (Extension extension in mExtensions.elements)
            {
                if (AsnCoder.oid(extension.extnID) == aOid)
                    return AsnCoder.octets(extension.extnValue);
            }
            return null;
        }
    }
}
