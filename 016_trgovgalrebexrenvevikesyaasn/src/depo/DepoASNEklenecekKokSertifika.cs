/*
 * Holds one certificate record, its certificate bytes plus ten related values such as serial
 * number, X.509 issuer and subject names, validity times, key usage and two enumerations, and
 * converts it to and from a BER SEQUENCE. Each field carries a context-specific tag equal to its
 * position, [0] through [10], and every field is required in both directions. Decode calls Init,
 * then matches the tags in ascending order inside a context bounded by the SEQUENCE length. For
 * most fields it also checks that the nested decode consumed exactly the tagged length. Encode
 * writes the fields from [10] down to [0] because each header is written after its content, and
 * Print dumps only the fields that are set.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	public class DepoASNEklenecekKokSertifika
        : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        /// <summary>
        /// Runs once, before the first instance is created, and passes the shared depo key array to
        /// the inherited SetKey2; the depo types shown here all make the same call.
        /// </summary>
        static DepoASNEklenecekKokSertifika()
        {
            SetKey2(_depoValues._rtkey);
        }

        /// <summary>
        /// Field order mirrors the tag numbers, kokSertifikaValue being [0] and kokGuvenSeviyesi
        /// [10]. The wire format is fixed by the tag literals in Decode and Encode, not by this
        /// order, so reordering these declarations changes nothing on the wire, while changing a
        /// tag number there changes every encoding produced and rejects old ones.
        /// </summary>
        public Com.Objsys.Asn1.Runtime.Asn1OctetString kokSertifikaValue;
	    public Com.Objsys.Asn1.Runtime.Asn1OctetString kokSertifikaHash;
	    public Com.Objsys.Asn1.Runtime.Asn1BigInteger kokSerialNumber;
	    /// <summary>
	    /// The two names and the two times use CONSTRUCTED context tags [3] to [6]; every other
	    /// field uses a PRIMITIVE tag, and Decode rejects a field whose constructed bit differs
	    /// from what it expects.
	    /// </summary>
	    public tr.gov.galrebex.renvevik.esya.asn.x509.Name kokIssuerName;
	    public tr.gov.galrebex.renvevik.esya.asn.x509.Name kokSubjectName;
	    public tr.gov.galrebex.renvevik.esya.asn.x509.Time kokStartDate;
	    public tr.gov.galrebex.renvevik.esya.asn.x509.Time kokEndDate;
	    public tr.gov.galrebex.renvevik.esya.asn.x509.KeyUsage kokKeyUsage;
	    public Com.Objsys.Asn1.Runtime.Asn1OctetString kokSubjectKeyIdentifier;
	    /// <summary>
	    /// When decoding, the two enumerations are stored as instances returned by their ValueOf
	    /// methods, not as raw integers.
	    /// </summary>
	    public KokSertifikaTipi kokSertifikaTipi;
	    public KOKGuvenSeviyesi kokGuvenSeviyesi;

		/// <summary>
		/// Leaves all eleven fields null; fill them or call Decode before Encode, which
		/// dereferences each one without a null check.
		/// </summary>
		public DepoASNEklenecekKokSertifika()
        {
            Init();
        }
        /// <summary>
        /// Keeps the given references as they are; nothing is checked here, so a null argument only
        /// surfaces later in Encode.
        /// </summary>
        public DepoASNEklenecekKokSertifika(Com.Objsys.Asn1.Runtime.Asn1OctetString kokSertifikaValue_, Com.Objsys.Asn1.Runtime.Asn1OctetString kokSertifikaHash_, Com.Objsys.Asn1.Runtime.Asn1BigInteger kokSerialNumber_, tr.gov.galrebex.renvevik.esya.asn.x509.Name kokIssuerName_, tr.gov.galrebex.renvevik.esya.asn.x509.Name kokSubjectName_, tr.gov.galrebex.renvevik.esya.asn.x509.Time kokStartDate_, tr.gov.galrebex.renvevik.esya.asn.x509.Time kokEndDate_, tr.gov.galrebex.renvevik.esya.asn.x509.KeyUsage kokKeyUsage_, Com.Objsys.Asn1.Runtime.Asn1OctetString kokSubjectKeyIdentifier_, KokSertifikaTipi kokSertifikaTipi_, KOKGuvenSeviyesi kokGuvenSeviyesi_)
        {
            kokSertifikaValue = kokSertifikaValue_; kokSertifikaHash = kokSertifikaHash_; kokSerialNumber = kokSerialNumber_; kokIssuerName = kokIssuerName_; kokSubjectName = kokSubjectName_; kokStartDate = kokStartDate_; kokEndDate = kokEndDate_; kokKeyUsage = kokKeyUsage_; kokSubjectKeyIdentifier = kokSubjectKeyIdentifier_; kokSertifikaTipi = kokSertifikaTipi_; kokGuvenSeviyesi = kokGuvenSeviyesi_;
        }
        /// <summary>
        /// Wraps the certificate, hash and subject key identifier byte arrays in new
        /// Asn1OctetString objects; the remaining arguments are stored as given.
        /// </summary>
        public DepoASNEklenecekKokSertifika(byte[] kokSertifikaValue_, byte[] kokSertifikaHash_, Com.Objsys.Asn1.Runtime.Asn1BigInteger kokSerialNumber_, tr.gov.galrebex.renvevik.esya.asn.x509.Name kokIssuerName_, tr.gov.galrebex.renvevik.esya.asn.x509.Name kokSubjectName_, tr.gov.galrebex.renvevik.esya.asn.x509.Time kokStartDate_, tr.gov.galrebex.renvevik.esya.asn.x509.Time kokEndDate_, tr.gov.galrebex.renvevik.esya.asn.x509.KeyUsage kokKeyUsage_, byte[] kokSubjectKeyIdentifier_, KokSertifikaTipi kokSertifikaTipi_, KOKGuvenSeviyesi kokGuvenSeviyesi_)
        {
            kokSertifikaValue = new Com.Objsys.Asn1.Runtime.Asn1OctetString(kokSertifikaValue_); kokSertifikaHash = new Com.Objsys.Asn1.Runtime.Asn1OctetString(kokSertifikaHash_); kokSerialNumber = kokSerialNumber_; kokIssuerName = kokIssuerName_; kokSubjectName = kokSubjectName_; kokStartDate = kokStartDate_; kokEndDate = kokEndDate_; kokKeyUsage = kokKeyUsage_; kokSubjectKeyIdentifier = new Com.Objsys.Asn1.Runtime.Asn1OctetString(kokSubjectKeyIdentifier_); kokSertifikaTipi = kokSertifikaTipi_; kokGuvenSeviyesi = kokGuvenSeviyesi_;
        }

        /// <summary>
        /// Decode calls this first, so nothing from an earlier decode survives; if Decode throws,
        /// only the fields read before the failure are set.
        /// </summary>
        public void Init()
        {
            kokSertifikaValue = null; kokSertifikaHash = null; kokSerialNumber = null; kokIssuerName = null; kokSubjectName = null; kokStartDate = null; kokEndDate = null; kokKeyUsage = null; kokSubjectKeyIdentifier = null; kokSertifikaTipi = null; kokGuvenSeviyesi = null;
        }

        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            // With explicit tagging the outer SEQUENCE tag is consumed here and its length
            // returned; otherwise the caller has already read an implicit tag and supplies the
            // content length.
            int _aali_elemLen = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            // Every MatchElemTag call below goes through this context, which is bounded by
            // _aali_elemLen bytes of SEQUENCE content.
            Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext _aali_lenCtxt = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, _aali_elemLen);
            // One holder is reused for all eleven tags; after each successful match its mValue is
            // that field's content length, which is passed on as the implicit length.
            Com.Objsys.Asn1.Runtime.IntHolder _aali_elemTag = new Com.Objsys.Asn1.Runtime.IntHolder();

            // Tags are matched strictly in order from [0] to [10]; since none is optional, a field
            // that is absent, out of order or has the wrong tag form fails its match and throws
            // Asn1MissingRequiredException.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 0, _aali_elemTag, true))
            {
                // Records the position so the bytes consumed can be compared with the tagged
                // length: if [0] declares 300 bytes, the octet string decode must advance
                // ByteCount by exactly 300 or Asn1InvalidLengthException follows; the comparison
                // is skipped when the length is -9999.
                int _aali_startBC = buffer.ByteCount;
                kokSertifikaValue = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
                kokSertifikaValue.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // [1] goes through the same match, decode and length-check steps as [0]; content that
            // stops after [0] fails this match and throws Asn1MissingRequiredException.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 1, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                kokSertifikaHash = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
                kokSertifikaHash.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // [2] must be PRIMITIVE; the integer content replaces the universal INTEGER tag, so
            // its length comes only from the context tag.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 2, _aali_elemTag, true))
            {
                kokSerialNumber = new Com.Objsys.Asn1.Runtime.Asn1BigInteger();
                kokSerialNumber.Decode(buffer, false, _aali_elemTag.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // From here through [6] the tag must be CONSTRUCTED; a primitive [3] does not match
            // and counts as missing.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 3, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                kokIssuerName = new tr.gov.galrebex.renvevik.esya.asn.x509.Name();
                kokIssuerName.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 4, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                kokSubjectName = new tr.gov.galrebex.renvevik.esya.asn.x509.Name();
                kokSubjectName.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 5, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                kokStartDate = new tr.gov.galrebex.renvevik.esya.asn.x509.Time();
                kokStartDate.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 6, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                kokEndDate = new tr.gov.galrebex.renvevik.esya.asn.x509.Time();
                kokEndDate.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // Key usage is tagged [7] PRIMITIVE, so its own universal tag is replaced and only its
            // content follows the context header.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 7, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                kokKeyUsage = new tr.gov.galrebex.renvevik.esya.asn.x509.KeyUsage();
                kokKeyUsage.Decode(buffer, false, _aali_elemTag.mValue);
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 8, _aali_elemTag, true))
            {
                kokSubjectKeyIdentifier = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
                kokSubjectKeyIdentifier.Decode(buffer, false, _aali_elemTag.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // The enumeration is not decoded into a fresh object: the raw integer is read with the
            // tagged length, and ValueOf maps it to a KokSertifikaTipi instance.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 9, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                {
                    int value = buffer.DecodeEnumValue(Com.Objsys.Asn1.Runtime.Asn1Enumerated._TAG, false, _aali_elemTag.mValue);
                    kokSertifikaTipi = KokSertifikaTipi.ValueOf(value);
                };
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // [10] follows the same pattern, with KOKGuvenSeviyesi.ValueOf doing the mapping.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 10, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                {
                    int value = buffer.DecodeEnumValue(Com.Objsys.Asn1.Runtime.Asn1Enumerated._TAG, false, _aali_elemTag.mValue);
                    kokGuvenSeviyesi = KOKGuvenSeviyesi.ValueOf(value);
                };
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }
        }

        /// <summary>
        /// Returns the number of bytes written. Each field's content is written before its tag and
        /// length, so the buffer fills from the end toward the front; encoding from [10] down to
        /// [0] is what puts [0] first in the output, matching the order Decode expects.
        /// </summary>
        public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int _aal_totalLen = 0;
            int _aal_seqLen;

            {
                // The enumeration encodes only its content (explicitTagging false) and the [10]
                // header is added in front of it; _aal_seqLen then holds content plus header,
                // which goes into the running total.
                _aal_seqLen = kokGuvenSeviyesi.Encode(buffer, false);
                _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 10, _aal_seqLen);
                _aal_totalLen += _aal_seqLen;
            };

            {
                _aal_seqLen = kokSertifikaTipi.Encode(buffer, false);
                _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 9, _aal_seqLen);
                _aal_totalLen += _aal_seqLen;
            };

            _aal_seqLen = kokSubjectKeyIdentifier.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 8, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            // Key usage, like every field here, is encoded implicitly, so only the context tag [7]
            // precedes its content; Decode reads it back the same way.
            _aal_seqLen = kokKeyUsage.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 7, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            // The Time and Name values get CONSTRUCTED headers [6] down to [3], mirroring the tag
            // forms Decode requires.
            _aal_seqLen = kokEndDate.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 6, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            _aal_seqLen = kokStartDate.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 5, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            _aal_seqLen = kokSubjectName.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 4, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            _aal_seqLen = kokIssuerName.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 3, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            _aal_seqLen = kokSerialNumber.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 2, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            // For a 20-byte hash the content is 20 bytes, the [1] tag one byte and the short-form
            // length one byte, so 22 is added to _aal_totalLen.
            _aal_seqLen = kokSertifikaHash.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 1, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            _aal_seqLen = kokSertifikaValue.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.PRIMITIVE, 0, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            // The outer SEQUENCE header is added only with explicit tagging: for 500 content bytes
            // that is one tag byte and a three-byte long-form length, so 504 is returned.
            if (explicitTagging)
            {
                _aal_totalLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, _aal_totalLen);
            }
            return _aal_totalLen;
        }

        /// <summary>
        /// Prints the name line at _level, each set field at _level + 1 in tag order, then a
        /// closing line at _level; null fields are skipped, so a default or partly decoded object
        /// can still be printed.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, String _varName, int _level)
        {
            Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
            if (kokSertifikaValue != null) kokSertifikaValue.Print(_out, ja.jd.ex(), _level + 1);
            if (kokSertifikaHash != null) kokSertifikaHash.Print(_out, ja.jd.eY(), _level + 1);
            if (kokSerialNumber != null) kokSerialNumber.Print(_out, ja.jd.ey(), _level + 1);
            if (kokIssuerName != null) kokIssuerName.Print(_out, ja.jd.eZ(), _level + 1);
            if (kokSubjectName != null) kokSubjectName.Print(_out, ja.jd.ez(), _level + 1);
            if (kokStartDate != null) kokStartDate.Print(_out, ja.jd.FA(), _level + 1);
            if (kokEndDate != null) kokEndDate.Print(_out, ja.jd.Fa(), _level + 1);
            if (kokKeyUsage != null) kokKeyUsage.Print(_out, ja.jd.FB(), _level + 1);
            if (kokSubjectKeyIdentifier != null) kokSubjectKeyIdentifier.Print(_out, ja.jd.Fb(), _level + 1);
            if (kokSertifikaTipi != null) kokSertifikaTipi.Print(_out, ja.jd.FC(), _level + 1);
            if (kokGuvenSeviyesi != null) kokGuvenSeviyesi.Print(_out, ja.jd.Fc(), _level + 1);
            Indent(_out, _level); _out.WriteLine(ja.jd.b());
        }
    }
}
