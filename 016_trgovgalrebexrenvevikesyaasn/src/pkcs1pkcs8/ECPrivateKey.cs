/*
 * Holds one elliptic-curve private key structure and converts it to and from BER. Decode reads a
 * SEQUENCE whose first two elements, a version INTEGER and a key OCTET STRING, are required. These
 * may be followed by optional elements tagged [0] and [1]. Encode writes the same fields back in
 * reverse order and then wraps them in a SEQUENCE header, and Print dumps whichever fields are set
 * as indented text. A null field counts as an absent optional element when encoding and printing,
 * so version and privateKey must be set before Encode is called.
 */
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.pkcs10;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8
{
    public class ECPrivateKey : Asn1Type
    {
        /// <summary>
        /// Restricted to the value 1 by ECPrivateKey_version, on both decode and encode.
        /// </summary>
        public ECPrivateKey_version version;
        
        public Asn1OctetString privateKey;
        
        /// <summary>
        /// Held as an open type rather than a specific structure; null means the [0] element is
        /// absent.
        /// </summary>
        public Asn1OpenType parameters;
        
        public Asn1BitString publicKey;
        
        /// <summary>
        /// Runs once per type before its first use and hands _pkcs1pkcs8Values._rtkey to
        /// Asn1Type.SetKey2.
        /// </summary>
        static ECPrivateKey()
        {
            Asn1Type.SetKey2(_pkcs1pkcs8Values._rtkey);
        }
        
        public ECPrivateKey()
        : 
                base()
        {
            this.Init();
        }
        
        /// <summary>
        /// Stores the given objects as they are; nothing is validated here, so a version other than
        /// 1 is only caught when encoding.
        /// </summary>
        public ECPrivateKey(ECPrivateKey_version version_, Asn1OctetString privateKey_, Asn1OpenType parameters_, Asn1BitString publicKey_)
        {
            this.version = version_;
            this.privateKey = privateKey_;
            this.parameters = parameters_;
            this.publicKey = publicKey_;
        }
        
        /// <summary>
        /// parameters and publicKey stay null, so Encode leaves out both optional elements.
        /// </summary>
        public ECPrivateKey(ECPrivateKey_version version_, Asn1OctetString privateKey_)
        {
            this.version = version_;
            this.privateKey = privateKey_;
        }
        
        /// <summary>
        /// Wraps the raw version number and key bytes in their ASN.1 types; parameters and
        /// publicKey are stored as given.
        /// </summary>
        public ECPrivateKey(long version_, byte[] privateKey_, Asn1OpenType parameters_, Asn1BitString publicKey_)
        {
            version = new ECPrivateKey_version(version_);
            privateKey = new Asn1OctetString(privateKey_);
            parameters = parameters_;
            publicKey = publicKey_;
        }
        
        public ECPrivateKey(long version_, byte[] privateKey_)
        {
            version = new ECPrivateKey_version(version_);
            privateKey = new Asn1OctetString(privateKey_);
        }
        
        /// <summary>
        /// Clears every field; Decode calls this first so that optional elements missing from new
        /// input don't keep values from an earlier decode.
        /// </summary>
        public void Init()
        {
            this.version = null;
            this.privateKey = null;
            this.parameters = null;
            this.publicKey = null;
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int totalLength;
            // With explicit tagging the outer SEQUENCE tag is read here and its length used;
            // otherwise the caller supplies the content length of an implicitly tagged value.
            totalLength = (explicitTagging ? Asn1Type.MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
            this.Init();
            Asn1BerDecodeContext context;
            context = new Asn1BerDecodeContext(buffer, totalLength);
            Com.Objsys.Asn1.Runtime.IntHolder elemLen;
            elemLen = new Com.Objsys.Asn1.Runtime.IntHolder();
            // Tag class 0, primitive form, number 2 is a universal INTEGER; elements must appear
            // in this order, and a missing required one throws Asn1MissingRequiredException.
            if (context.MatchElemTag(0, 0, 2, elemLen, false))
            {
                this.version = new ECPrivateKey_version();
                this.version.Decode(buffer, true, elemLen.mValue);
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
            // Context-specific constructed tag [0]; when it is absent, parameters stays null.
            if (context.MatchElemTag(128, 32, 0, elemLen, true))
            {
                this.parameters = new Asn1OpenType();
                this.parameters.Decode(buffer, true, 0);
            }
            // Context-specific, constructed tag [1]. The bit string is decoded with its own tag
            // inside the [1] wrapper.
            if (context.MatchElemTag(128, 32, 1, elemLen, true))
            {
                int forIndefLenParam;
                forIndefLenParam = buffer.ByteCount;
                this.publicKey = new Asn1BitString();
                this.publicKey.Decode(buffer, true, elemLen.mValue);
                // The bytes consumed by the bit string must equal the length of its [1] wrapper
                // unless elemLen holds -9999; for example, a wrapper of length 68 around a 66-byte
                // bit string throws.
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
            // Fields are written last to first, and each wrapper header is added after its
            // contents, because a length must be known before its tag and length can be written;
            // for example, a 68-byte bit string gains a two-byte [1] header, giving 70.
            if ((this.publicKey != null))
            {
                explicitLength = this.publicKey.Encode(buffer, true);
                // Writes the [1] tag and length around the tagged bit string, mirroring Decode.
                explicitLength = (explicitLength + buffer.EncodeTagAndLength(128, 32, 1, explicitLength));
                encodedLength = (encodedLength + explicitLength);
            }
            if ((this.parameters != null))
            {
                explicitLength = this.parameters.Encode(buffer, false);
                explicitLength = (explicitLength + buffer.EncodeTagAndLength(128, 32, 0, explicitLength));
                encodedLength = (encodedLength + explicitLength);
            }
            // Required fields: a null privateKey or version throws a NullReferenceException here.
            explicitLength = this.privateKey.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.version.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            if (explicitTagging)
            {
                // Adds the SEQUENCE header over all contents; for 300 content bytes the long-form
                // length makes the header four bytes, so 304 is returned.
                encodedLength = (encodedLength + buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength));
            }
            return encodedLength;
        }
        
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            // Prints in decode order, one level deeper than the caller, and skips null fields.
            Indent(_out, _level);
            _out.WriteLine((_varName + "{"));
            if ((this.version != null))
            {
                this.version.Print(_out, "version", (_level + 1));
            }
            if ((this.privateKey != null))
            {
                this.privateKey.Print(_out, "privateKey", (_level + 1));
            }
            if ((this.parameters != null))
            {
                this.parameters.Print(_out, "parameters", (_level + 1));
            }
            if ((this.publicKey != null))
            {
                this.publicKey.Print(_out, "publicKey", (_level + 1));
            }
            Indent(_out, _level);
            _out.WriteLine("}");
        }
    }
}
