/*
 * Holds a signed certificate revocation list in three parts: the to-be-signed list body, the
 * signature algorithm and the signature bits. It maps them to and from a BER SEQUENCE. Decode
 * reads the three parts in that fixed order, each one required, and throws
 * Asn1MissingRequiredException at the first whose tag does not match. Encode writes them in
 * reverse because the buffer fills back to front, then wraps them in a SEQUENCE header when
 * explicit tagging is asked for. Equals and GetHashCode compare and combine the same three fields.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class CertificateList: Asn1Type
    {
        static CertificateList()
        {
            SetKey2(_ExplicitValues._rtkey);
        }

        /// <summary>
        /// Decode either sets all three of these fields or throws.
        /// </summary>
        public TBSCertList tbsCertList;
        public AlgorithmIdentifier signatureAlgorithm;
        public Asn1BitString signature;

        public CertificateList()
        {
            Init();
        }

        public CertificateList
        (
            TBSCertList tbsCertList_,
            AlgorithmIdentifier signatureAlgorithm_,
            Asn1BitString signature_
        )
        {
            this.tbsCertList = tbsCertList_;
            this.signatureAlgorithm = signatureAlgorithm_;
            this.signature = signature_;
        }
    
        /// <summary>
        /// Resets all three fields to null. Decode calls it first, so a decode that fails partway
        /// leaves set only the parts read before the failure.
        /// </summary>
        public void Init()
        {
            tbsCertList = null;
            signatureAlgorithm = null;
            signature = null;
        }

        public override bool Equals (object obj)
        {
            if (this == obj)
            {
                return true;
            }
            if (!(obj is CertificateList))
            {
                return false;
            }
            CertificateList other = (CertificateList) obj;
            // For each field, both null is a match and one null is a mismatch. Otherwise the
            // field's own Equals decides.
            if (this.tbsCertList == null) {
                if (other.tbsCertList != null)
                    return false;
            }
            else if (!this.tbsCertList.Equals ((Asn1Type) other.tbsCertList))
            {
                return false;
            }
            if (this.signatureAlgorithm == null) {
                if (other.signatureAlgorithm != null)
                    return false;
            }
            else if (!this.signatureAlgorithm.Equals ((Asn1Type) other.signatureAlgorithm))
            {
                return false;
            }
            if (this.signature == null) {
                if (other.signature != null)
                    return false;
            }
            else if (!this.signature.Equals ((Asn1Type) other.signature))
            {
                return false;
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses the same 31-based fold as the list types, skipping null fields, so a list with
            // all three fields null hashes to 1.
            int result = 1;
            if (tbsCertList != null) {
                result = 31 * result + tbsCertList.GetHashCode ();
            }
            if (signatureAlgorithm != null) {
                result = 31 * result + signatureAlgorithm.GetHashCode ();
            }
            if (signature != null) {
                result = 31 * result + signature.GetHashCode ();
            }
            return result;
        }
        
        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int stlen = explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            Asn1BerDecodeContext subBuf = new Asn1BerDecodeContext(buffer, stlen);
            IntHolder elemLen = new IntHolder();

            // Tag class 0, form 32 and id 16 name the universal constructed SEQUENCE tag. The
            // matched element length is passed on to the part's decoder.
            if (subBuf.MatchElemTag(0, 32, 16, elemLen, false))
            {
                tbsCertList = new TBSCertList();
                this.tbsCertList.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw(new Asn1MissingRequiredException(buffer));
            }

            if (subBuf.MatchElemTag(0, 32, 16, elemLen, false))
            {
                signatureAlgorithm = new AlgorithmIdentifier();
                this.signatureAlgorithm.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw(new Asn1MissingRequiredException(buffer));
            }

            // Class 0, form 0 and id 3 name the universal primitive BIT STRING tag used for the
            // signature.
            if (subBuf.MatchElemTag(0, 0, 3, elemLen, false))
            {
                this.signature = new Asn1BitString();
                this.signature.Decode(buffer, true, elemLen.mValue);
            }
            else
            {
                throw(new Asn1MissingRequiredException(buffer));
            }

        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int encodeLength = 0;
            int sectionLength;

                // Fields are written in reverse: signature, then algorithm, then body. Because the
                // buffer fills back to front, they appear in declared order in the output.
                sectionLength = signature.Encode (buffer, true);
                encodeLength += sectionLength;

                sectionLength = signatureAlgorithm.Encode (buffer, true);
                encodeLength += sectionLength;

                sectionLength = tbsCertList.Encode (buffer, true);
                encodeLength += sectionLength;

            if(explicitTagging) 
            {
                 // The SEQUENCE header is sized from the summed field lengths, and the header's
                 // own size is added to the returned total.
                 encodeLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, encodeLength);                
            }

            return encodeLength;
        }

        public override void Print(TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);

            // Writes an opening line, then each non-null field one level deeper, then a closing
            // brace at the caller's level.
            _out.WriteLine(_varName + " SEQUENCE { ");

            if(tbsCertList != null)
            {
                tbsCertList.Print(_out, "tbsCertList", _level + 1);
            }        

            if(signatureAlgorithm != null)
            {
                signatureAlgorithm.Print(_out, "signatureAlgorithm", _level + 1);
            }        

            if(signature != null)
            {
                signature.Print(_out, "signature", _level + 1);
            }        

            Indent(_out, _level);
            _out.WriteLine("} ");            
        }
    }    
}
