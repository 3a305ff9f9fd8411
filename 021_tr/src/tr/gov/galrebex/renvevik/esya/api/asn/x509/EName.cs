/*
 * Reads a distinguished name held as a generated Name object, which is either passed in or decoded
 * from DER. The text form and the per-attribute getters both walk the RDN list from getRDNs. Each
 * attribute type becomes a dotted OID through AsnCoder, and each value becomes text by re-encoding
 * it and reading it back with BouncyCastle. stringValue labels types from a fixed OID table,
 * escapes special characters and reverses the RDN order. getAttribute keeps the encoded order and
 * escapes nothing.
 */
using System.Collections.Generic;
using System.Text;
using Name = tr.gov.galrebex.renvevik.esya.asn.x509.Name;
using RDNSequence = tr.gov.galrebex.renvevik.esya.asn.x509.RDNSequence;
using RelativeDistinguishedName = tr.gov.galrebex.renvevik.esya.asn.x509.RelativeDistinguishedName;
using AttributeTypeAndValue = tr.gov.galrebex.renvevik.esya.asn.x509.AttributeTypeAndValue;

namespace tr.gov.galrebex.renvevik.esya.api.asn.x509
{
    /// <summary>
    /// Distinguished name over the generated Name. The attribute getters return the values of one
    /// attribute type, several values joined by ", ", and "" when the name has none.
    /// </summary>
    public class EName
    {
        /// <summary>
        /// These dotted OIDs are compared as strings against what AsnCoder.oid returns, so they
        /// must be written in exactly that dotted form.
        /// </summary>
        internal const string OID_COMMON_NAME = "2.5.4.3";
        internal const string OID_SURNAME = "2.5.4.4";
        internal const string OID_SERIAL_NUMBER = "2.5.4.5";
        internal const string OID_COUNTRY_NAME = "2.5.4.6";
        internal const string OID_LOCALITY_NAME = "2.5.4.7";
        internal const string OID_STATE_OR_PROVINCE_NAME = "2.5.4.8";
        internal const string OID_STREET = "2.5.4.9";
        internal const string OID_ORGANIZATION_NAME = "2.5.4.10";
        internal const string OID_ORGANIZATIONAL_UNIT_NAME = "2.5.4.11";
        internal const string OID_TITLE = "2.5.4.12";
        internal const string OID_NAME = "2.5.4.41";
        internal const string OID_GIVEN_NAME = "2.5.4.42";
        internal const string OID_EMAIL = "1.2.840.113549.1.9.1";
        internal const string OID_DOMAIN_COMPONENT = "0.9.2342.19200300.100.1.25";
        internal const string OID_UID = "0.9.2342.19200300.100.1.1";

        // Labels used by stringValue; other types are written with their dotted OID.
        private static readonly Dictionary<string, string> sLabels = new Dictionary<string, string>
        {
            { OID_COMMON_NAME, "CN" }, { OID_SURNAME, "SURNAME" }, { OID_SERIAL_NUMBER, "SERIALNUMBER" },
            { OID_COUNTRY_NAME, "C" }, { OID_LOCALITY_NAME, "L" }, { OID_STATE_OR_PROVINCE_NAME, "ST" },
            { OID_STREET, "STREET" }, { OID_ORGANIZATION_NAME, "O" }, { OID_ORGANIZATIONAL_UNIT_NAME, "OU" },
            { OID_TITLE, "T" }, { OID_NAME, "NAME" }, { OID_GIVEN_NAME, "GIVENNAME" }, { OID_EMAIL, "E" },
            { OID_DOMAIN_COMPONENT, "DC" }, { OID_UID, "UID" }
        };

        /// <summary>
        /// No input bytes are kept; getEncoded rebuilds the DER from this object on every call.
        /// </summary>
        private readonly Name mName;

        public EName(Name aName)
        {
            mName = aName;
        }

        public EName(byte[] aEncoded)
            : this(AsnCoder.decode(new Name(), aEncoded))
        { }

        public Name getObject()
        {
            return mName;
        }

        public byte[] getEncoded()
        {
            // ECertificate.isSelfIssued compares these bytes for the subject and the issuer, so
            // equality here means byte-for-byte equal DER.
            return AsnCoder.encode(mName);
        }

        /// <summary>
        /// The name as text in RFC 4514 order (last RDN first), e.g. "CN=Ali Veli, O=Kurum, C=TR";
        /// several values in one RDN are joined with "+", and ',', '+', '"', '\', '&lt;', '&gt;',
        /// ';' inside values are escaped with a backslash.
        /// </summary>
        public string stringValue()
        {
            List<string> rdns = new List<string>();
            foreach (RelativeDistinguishedName rdn in getRDNs())
            {
                List<string> parts = new List<string>();
                foreach (AttributeTypeAndValue atv in rdn.elements)
                {
                    string oid = AsnCoder.oid(atv.type);
                    string label;
                    if (!sLabels.TryGetValue(oid, out label))
                        label = oid;
                    // A value that is not a string type comes back from AsnCoder.text as '#' plus
                    // the hex of its DER; escape leaves that '#' as it is.
                    parts.Add(label + "=" + escape(AsnCoder.text(AsnCoder.encode(atv.value_))));
                }
                // Values of a multi-valued RDN keep their encoded order, for example
                // "CN=Ali+SERIALNUMBER=123".
                rdns.Add(string.Join("+", parts));
            }
            // RDNs are encoded root first, so [C=TR], [O=Kurum], [CN=Ali] turn into "CN=Ali,
            // O=Kurum, C=TR" after the reversal.
            rdns.Reverse();
            return string.Join(", ", rdns);
        }

        /// <summary>
        /// Each getter calls getAttribute with one fixed OID; OID_STREET and OID_UID have labels
        /// but no public getter.
        /// </summary>
        public string getCommonNameAttribute() { return getAttribute(OID_COMMON_NAME); }
        public string getSerialNumberAttribute() { return getAttribute(OID_SERIAL_NUMBER); }
        public string getTitleAttribute() { return getAttribute(OID_TITLE); }
        public string getSurnameAttribute() { return getAttribute(OID_SURNAME); }
        public string getGivenNameAttribute() { return getAttribute(OID_GIVEN_NAME); }
        public string getStateOrProvinceNameAttribute() { return getAttribute(OID_STATE_OR_PROVINCE_NAME); }
        public string getOrganizationNameAttribute() { return getAttribute(OID_ORGANIZATION_NAME); }
        public string getOrganizationalUnitNameAttribute() { return getAttribute(OID_ORGANIZATIONAL_UNIT_NAME); }
        public string getNameAttribute() { return getAttribute(OID_NAME); }
        public string getLocalityNameAttribute() { return getAttribute(OID_LOCALITY_NAME); }
        /// <summary>
        /// ECertificate.getEmail checks Length &gt; 0 on this result before falling back to the
        /// subject alternative name. It relies on "" rather than null for an absent attribute.
        /// </summary>
        public string getEmailAttribute() { return getAttribute(OID_EMAIL); }
        public string getDomainComponentAttribute() { return getAttribute(OID_DOMAIN_COMPONENT); }
        public string getCountryNameAttribute() { return getAttribute(OID_COUNTRY_NAME); }

        /// <summary>
        /// Values of one attribute type in encoded order, joined by ", "; "" when there is none.
        /// </summary>
        internal string getAttribute(string aOid)
        {
            // Unlike stringValue, this method neither reverses nor escapes; two RDNs [OU=A],
            // [OU=B] give "A, B".
            List<string> values = new List<string>();
            foreach (RelativeDistinguishedName rdn in getRDNs())
            {
                foreach (AttributeTypeAndValue atv in rdn.elements)
                {
                    // Every element of every RDN is checked, so a match inside a multi-valued RDN
                    // also counts.
                    if (AsnCoder.oid(atv.type) == aOid)
                        values.Add(AsnCoder.text(AsnCoder.encode(atv.value_)));
                }
            }
            return string.Join(", ", values);
        }

        private RelativeDistinguishedName[] getRDNs()
        {
            // Anything the Name holds other than an RDNSequence with elements counts as an empty
            // name, and both text paths then return "".
            RDNSequence sequence = mName.GetElement() as RDNSequence;
            if (sequence == null || sequence.elements == null)
                return new RelativeDistinguishedName[0];
            return sequence.elements;
        }

        private static string escape(string aValue)
        {
            // The capacity is the unescaped length; each special character adds one backslash, so
            // "A,B" becomes "A\,B".
            StringBuilder sb = new StringBuilder(aValue.Length);
            foreach (char c in aValue)
            {
                // Only these seven characters get a backslash; every other character is copied
                // unchanged.
                if (",+\"\\<>;".IndexOf(c) >= 0)
                    sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            // This gives the same text as stringValue, so interpolation and logging show the RFC
            // 4514 form.
            return stringValue();
        }
    }
}
