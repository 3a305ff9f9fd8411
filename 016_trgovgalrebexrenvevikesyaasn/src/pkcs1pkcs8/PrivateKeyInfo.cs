/*
 * Holds a private key together with its version, its algorithm identifier and optional attributes,
 * and converts it to and from a BER SEQUENCE. Decode first reads three required elements in order:
 * the version INTEGER, the AlgorithmIdentifier SEQUENCE and the key OCTET STRING. It then reads an
 * optional [0]-tagged attribute set and checks its length against the bytes actually read. Encode
 * writes the fields back to front and adds the SEQUENCE header last, leaving out attributes when
 * it is null. The key bytes are kept as an OCTET STRING and are not parsed here.
 */
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.pkcs10;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8
{
    public class PrivateKeyInfo : Asn1Type
    {
        /// <summary>
        /// Its allowed values are decided by the Version type; this class does not check them.
        /// </summary>
        public Version version;
        
        public AlgorithmIdentifier privateKeyAlgorithm;
        
        /// <summary>
        /// Encoded key bytes held as an OCTET STRING; turning them into a key structure is left to
        /// the caller.
        /// </summary>
        public Asn1OctetString privateKey;
        
        /// <summary>
        /// Optional: null means the [0] element is absent on encode, and that it was absent on
        /// decode.
        /// </summary>
        public Attributes attributes;
        
        static PrivateKeyInfo()
        {
            Asn1Type.SetKey2(_pkcs1pkcs8Values._rtkey);
        }
        
        public PrivateKeyInfo()
        : 
                base()
        {
            this.Init();
        }
        
        public PrivateKeyInfo(Version version_, AlgorithmIdentifier privateKeyAlgorithm_, Asn1OctetString privateKey_, Attributes attributes_)
        {
            this.version = version_;
            this.privateKeyAlgorithm = privateKeyAlgorithm_;
            this.privateKey = privateKey_;
            this.attributes = attributes_;
        }
        
        /// <summary>
        /// Leaves attributes null, so the encoding has no [0] element.
        /// </summary>
        public PrivateKeyInfo(Version version_, AlgorithmIdentifier privateKeyAlgorithm_, Asn1OctetString privateKey_)
        {
            this.version = version_;
            this.privateKeyAlgorithm = privateKeyAlgorithm_;
            this.privateKey = privateKey_;
        }
        
        /// <summary>
        /// Builds the Version and Asn1OctetString wrappers from a raw number and raw bytes.
        /// </summary>
        public PrivateKeyInfo(long version_, AlgorithmIdentifier privateKeyAlgorithm_, byte[] privateKey_, Attributes attributes_)
        {
            version = new Version(version_);
            privateKeyAlgorithm = privateKeyAlgorithm_;
            privateKey = new Asn1OctetString(privateKey_);
            attributes = attributes_;
        }
        
        public PrivateKeyInfo(long version_, AlgorithmIdentifier privateKeyAlgorithm_, byte[] privateKey_)
        {
            version = new Version(version_);
            privateKeyAlgorithm = privateKeyAlgorithm_;
            privateKey = new Asn1OctetString(privateKey_);
        }
        
        /// <summary>
        /// Resets all four fields; Decode relies on this so that optional attributes from a
        /// previous decode don't survive.
        /// </summary>
        public void Init()
        {
            this.version = null;
            this.privateKeyAlgorithm = null;
            this.privateKey = null;
            this.attributes = null;
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int totalLength;
            totalLength = (explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
            this.Init();
            Asn1BerDecodeContext context;
            context = new Asn1BerDecodeContext(buffer, totalLength);
            Com.Objsys.Asn1.Runtime.IntHolder elemLen;
            elemLen = new Com.Objsys.Asn1.Runtime.IntHolder();
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.version = new Version();
                this.version.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            // Universal constructed SEQUENCE, the form of AlgorithmIdentifier; if it is missing,
            // decoding stops with Asn1MissingRequiredException.
            if (context.MatchElemTag(0, 32, 16, elemLen, false))
            {
                this.privateKeyAlgorithm = new AlgorithmIdentifier();
                this.privateKeyAlgorithm.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 4, elemLen, false))
            {
                this.privateKey = new Asn1OctetString();
                this.privateKey.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(128, 32, 0, elemLen, true))
            {
                int forIndefLenParam;
                forIndefLenParam = buffer.ByteCount;
                this.attributes = new Attributes();
                // Decoded with implicit tagging: the [0] tag stands in place of the attribute
                // set's own tag, so the length from the [0] header is passed in as the content
                // length.
                this.attributes.Decode(buffer, false, elemLen.mValue);
                // Compares the bytes consumed with the [0] length; a mismatch throws
                // Asn1InvalidLengthException unless elemLen holds -9999.
                if ((((buffer.ByteCount - forIndefLenParam) != elemLen.mValue) 
                            && (elemLen.mValue != -9999)))
                {
                    throw new Asn1InvalidLengthException();
                }
            }
        }
        
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodedLength;
            encodedLength = 0;
            int explicitLength;
            if ((this.attributes != null))
            {
                // Encoded implicitly and then given the [0] constructed header, matching the
                // implicit decode; for example, 40 content bytes get a two-byte header, adding 42
                // to the total.
                explicitLength = this.attributes.Encode(buffer, false);
                explicitLength = (explicitLength + buffer.EncodeTagAndLength(128, 32, 0, explicitLength));
                encodedLength = (encodedLength + explicitLength);
            }
            // The three required fields follow in reverse order; any of them being null throws
            // NullReferenceException.
            explicitLength = this.privateKey.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.privateKeyAlgorithm.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.version.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            if (explicitTagging)
            {
                encodedLength = (encodedLength + buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength));
            }
            return encodedLength;
        }
        
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            // Fields appear in decode order, one indent level below the opening brace line.
            Indent(_out, _level);
            _out.WriteLine((_varName + "{"));
            if ((this.version != null))
            {
                this.version.Print(_out, "version", (_level + 1));
            }
            if ((this.privateKeyAlgorithm != null))
            {
                this.privateKeyAlgorithm.Print(_out, "privateKeyAlgorithm", (_level + 1));
            }
            if ((this.privateKey != null))
            {
                this.privateKey.Print(_out, "privateKey", (_level + 1));
            }
            if ((this.attributes != null))
            {
                this.attributes.Print(_out, "attributes", (_level + 1));
            }
            Indent(_out, _level);
            _out.WriteLine("}");
        }
    }
}
