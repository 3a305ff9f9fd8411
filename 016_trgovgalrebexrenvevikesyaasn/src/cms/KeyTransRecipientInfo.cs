/*
 * Holds one CMS key-transport recipient entry as four fields and converts it to and from BER
 * through the ASN.1 runtime base type. Decode reads version, rid, keyEncryptionAlgorithm and
 * encryptedKey in that order, and throws when any of them is absent or carries an unexpected tag.
 * Encode writes the same fields from last to first into an encode buffer and returns the byte
 * count. Print dumps them as an indented tree. Init resets the instance to all-null, and both the
 * default constructor and Decode call it.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.cms
{
    public class KeyTransRecipientInfo : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        public CMSVersion version;
        public RecipientIdentifier rid;
        public tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier keyEncryptionAlgorithm;
        public Com.Objsys.Asn1.Runtime.Asn1OctetString encryptedKey;
        /// <summary>
        /// Runs once per type before first use, passing the runtime key from _cmsValues to the base
        /// class.
        /// </summary>
        static KeyTransRecipientInfo() 
        {
            Com.Objsys.Asn1.Runtime.Asn1Type.SetKey2(_cmsValues._rtkey);
        }
        public KeyTransRecipientInfo()
        {
            Init();
        }
        /// <summary>
        /// Stores the given references as they are, with no null checks, so a null here surfaces
        /// only when Encode runs.
        /// </summary>
        public KeyTransRecipientInfo(CMSVersion version_, RecipientIdentifier rid_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier keyEncryptionAlgorithm_, Com.Objsys.Asn1.Runtime.Asn1OctetString encryptedKey_)
        {
            this.version = version_;
            this.rid = rid_;
            this.keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
            this.encryptedKey = encryptedKey_;
        }
        /// <summary>
        /// Wraps a plain number and byte array in CMSVersion and Asn1OctetString, so callers need
        /// not build those types themselves.
        /// </summary>
        public KeyTransRecipientInfo(long version_, RecipientIdentifier rid_, tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier keyEncryptionAlgorithm_, byte[] encryptedKey_)
        {
            this.version = new CMSVersion(version_);
            this.rid = rid_;
            this.keyEncryptionAlgorithm = keyEncryptionAlgorithm_;
            this.encryptedKey = new Com.Objsys.Asn1.Runtime.Asn1OctetString(encryptedKey_);
        }
        /// <summary>
        /// Clears every field, so that Decode starts from an empty object and keeps no values from
        /// an earlier decode.
        /// </summary>
        public void Init()
        {
            this.version = null;
            this.rid = null;
            this.keyEncryptionAlgorithm = null;
            this.encryptedKey = null;
        }
        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, System.Int32 implicitLength)
        {
            // With explicit tagging, the outer SEQUENCE tag is matched here and its length bounds
            // the content; otherwise the caller's implicitLength does.
            var implLen = explicitTagging ? Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            var _context = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, implLen);
            var lenHolder = new Com.Objsys.Asn1.Runtime.IntHolder();
            // version must come first as a universal INTEGER (class 0, primitive, tag 2); if it is
            // missing, Asn1MissingRequiredException is thrown.
            if (_context.MatchElemTag(0, 0, 2, lenHolder, false))
            {
                this.version = new CMSVersion();
                this.version.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
            // rid is a choice, so its tag is only peeked: a universal constructed SEQUENCE (0, 32,
            // 16) or a primitive context tag [0] (128, 0, 0) selects RecipientIdentifier, which
            // then reads that tag itself. Running out of content or finding any other tag fails.
            if (!_context.Expired())
            {
                Com.Objsys.Asn1.Runtime.Asn1Tag tag;
                tag = buffer.PeekTag();
                if (tag.Equals(0, 32, 16) || tag.Equals(128, 0, 0))
                {
                    this.rid = new RecipientIdentifier();
                    this.rid.Decode(buffer, true, lenHolder.mValue);
                }
                else
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
            // keyEncryptionAlgorithm must be a constructed SEQUENCE and encryptedKey a universal
            // OCTET STRING (tag 4); both are required.
            if (_context.MatchElemTag(0, 32, 16, lenHolder, false))
            {
                this.keyEncryptionAlgorithm = new tr.gov.galrebex.renvevik.esya.asn.x509.AlgorithmIdentifier();
                this.keyEncryptionAlgorithm.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
            if (_context.MatchElemTag(0, 0, 4, lenHolder, false))
            {
                this.encryptedKey = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
                this.encryptedKey.Decode(buffer, true, lenHolder.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
            // When explicit tagging returned a length of -9999, an EOC tag is also matched after
            // the last field.
            if (explicitTagging && implLen == -9999)
            {
                Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.EOC);
            }
        }
        /// <summary>
        /// Fields are written in reverse order and the SEQUENCE header comes last, because the
        /// header's length must cover totalCount bytes of content already in the buffer. All four
        /// fields must be non-null, since none of them is checked.
        /// </summary>
        public override System.Int32 Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            var totalCount = 0;
            System.Int32 _enclen;
            _enclen = this.encryptedKey.Encode(buffer, true);
            totalCount += _enclen;
            _enclen = this.keyEncryptionAlgorithm.Encode(buffer, true);
            totalCount += _enclen;
            _enclen = this.rid.Encode(buffer, true);
            totalCount += _enclen;
            _enclen = this.version.Encode(buffer, true);
            totalCount += _enclen;
            if (explicitTagging)
            {
                totalCount += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalCount);
            }
            return totalCount;
        }
        /// <summary>
        /// Prints the name, then each non-null field one level deeper, then a closing brace at the
        /// original indent.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, string _varName, int _level)
        {
            Indent(_out, _level);
            _out.WriteLine(_varName + "");
            if (version != null)
                version.Print(_out, "version", _level + 1);
            if (rid != null)
                rid.Print(_out, "rid", _level + 1);
            if (keyEncryptionAlgorithm != null)
                keyEncryptionAlgorithm.Print(_out, "keyEncryptionAlgorithm", _level + 1);
            if (encryptedKey != null)
                encryptedKey.Print(_out, "encryptedKey", _level + 1);
            Indent(_out, _level); _out.WriteLine("}");
        }
    } // KeyTransRecipientInfo
} // tr.gov.galrebex.renvevik.esya.asn.cms
