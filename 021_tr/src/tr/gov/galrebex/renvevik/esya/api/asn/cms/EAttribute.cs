using tr.gov.galrebex.renvevik.esya.api.asn.x509;
using Attribute = tr.gov.galrebex.renvevik.esya.asn.x509.Attribute;

namespace tr.gov.galrebex.renvevik.esya.api.asn.cms
{
    /// <summary>
    /// A CMS attribute (type and set of values) over the generated Attribute.
    /// </summary>
    public class EAttribute
    {
        private readonly Attribute mAttribute;

        public EAttribute(Attribute aAttribute)
        {
            mAttribute = aAttribute;
        }

        public EAttribute(byte[] aEncoded)
            : this(AsnCoder.decode(new Attribute(), aEncoded))
        { }

        public Attribute getObject()
        {
            return mAttribute;
        }

        /// <summary>
        /// Dotted object identifier of the attribute type.
        /// </summary>
        public string getTypeOID()
        {
            return AsnCoder.oid(mAttribute.type);
        }

        public int getValueCount()
        {
            return mAttribute.values.elements.Length;
        }

        /// <summary>
        /// DER of the value at this index.
        /// </summary>
        public byte[] getValue(int aIndex)
        {
            return AsnCoder.encode(mAttribute.values.elements[aIndex]);
        }

        public byte[] getEncoded()
        {
            return AsnCoder.encode(mAttribute);
        }
    }
}
