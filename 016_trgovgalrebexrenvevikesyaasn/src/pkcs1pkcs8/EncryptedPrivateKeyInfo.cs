/*
 * Pairs an algorithm identifier with a block of encrypted bytes and converts the pair to and from
 * a BER SEQUENCE. Decode requires both elements in order: the AlgorithmIdentifier SEQUENCE first,
 * then the OCTET STRING. Encode writes them in reverse and then adds the outer SEQUENCE header,
 * and Print lists whichever fields are set. Both fields must be non-null before Encode is called.
 */
using System.IO;
using System.Numerics;
using System.Runtime.CompilerServices;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.x509;
using tr.gov.galrebex.renvevik.esya.asn.pkcs10;
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs1pkcs8
{
    public class EncryptedPrivateKeyInfo : Asn1Type
    {
        /// <summary>
        /// Describes how encryptedData was produced; it is decoded and encoded through
        /// AlgorithmIdentifier's own methods.
        /// </summary>
        public AlgorithmIdentifier encryptionAlgorithm;
        
        public Asn1OctetString encryptedData;
        
        static EncryptedPrivateKeyInfo()
        {
            Asn1Type.SetKey2(_pkcs1pkcs8Values._rtkey);
        }
        
        public EncryptedPrivateKeyInfo()
        : 
                base()
        {
            this.Init();
        }
        
        public EncryptedPrivateKeyInfo(AlgorithmIdentifier encryptionAlgorithm_, Asn1OctetString encryptedData_)
        {
            this.encryptionAlgorithm = encryptionAlgorithm_;
            this.encryptedData = encryptedData_;
        }
        
        /// <summary>
        /// Wraps the raw bytes in an Asn1OctetString so callers need not build one themselves.
        /// </summary>
        public EncryptedPrivateKeyInfo(AlgorithmIdentifier encryptionAlgorithm_, byte[] encryptedData_)
        {
            encryptionAlgorithm = encryptionAlgorithm_;
            encryptedData = new Asn1OctetString(encryptedData_);
        }
        
        /// <summary>
        /// Decode calls this first so that a reused object keeps nothing from an earlier decode.
        /// </summary>
        public void Init()
        {
            this.encryptionAlgorithm = null;
            this.encryptedData = null;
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
            // Universal constructed tag 16 is SEQUENCE, the form in which AlgorithmIdentifier is
            // encoded; anything else here throws Asn1MissingRequiredException.
            if (context.MatchElemTag(0, 32, 16, elemLen, false))
            {
                this.encryptionAlgorithm = new AlgorithmIdentifier();
                this.encryptionAlgorithm.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw new Asn1MissingRequiredException(buffer);
            }
            if (context.MatchElemTag(0, 0, 4, elemLen, false))
            {
                this.encryptedData = new Asn1OctetString();
                this.encryptedData.Decode(buffer, true, elemLen.mValue);
                // Returns once both required elements are read; reaching the throw below means the
                // OCTET STRING was missing.
                return ;
            }
            throw new Asn1MissingRequiredException(buffer);
        }
        
        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodedLength;
            encodedLength = 0;
            int explicitLength;
            // encryptedData is written before encryptionAlgorithm because contents are placed last
            // to first, ending with the outer header; a null field throws NullReferenceException.
            explicitLength = this.encryptedData.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            explicitLength = this.encryptionAlgorithm.Encode(buffer, true);
            encodedLength = (encodedLength + explicitLength);
            if (explicitTagging)
            {
                // Added only when tagging is explicit; with implicit tagging the caller puts its
                // own tag around the returned length.
                encodedLength = (encodedLength + buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodedLength));
            }
            return encodedLength;
        }
        
        public override void Print(TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine((_varName + "{"));
            if ((this.encryptionAlgorithm != null))
            {
                this.encryptionAlgorithm.Print(_out, "encryptionAlgorithm", (_level + 1));
            }
            if ((this.encryptedData != null))
            {
                this.encryptedData.Print(_out, "encryptedData", (_level + 1));
            }
            Indent(_out, _level);
            _out.WriteLine("}");
        }
    }
}
