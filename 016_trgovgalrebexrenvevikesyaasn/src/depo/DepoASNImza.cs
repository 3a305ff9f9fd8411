/*
 * Pairs a DepoASNKokSertifika with a DepoASNRawImza in a BER SEQUENCE under context tags [0] and
 * [1], both CONSTRUCTED and both required. Decode resets the pair with Init, then decodes each
 * part implicitly inside a context bounded by the SEQUENCE length, checking that each part
 * consumed exactly its tagged length. Encode writes [1] before [0] so the output reads [0] first.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	public class DepoASNImza
        : Com.Objsys.Asn1.Runtime.Asn1Type
    {
        /// <summary>
        /// Hands the shared depo key array to the inherited SetKey2 once, before the type is first
        /// used.
        /// </summary>
        static DepoASNImza()
        {
            SetKey2(_depoValues._rtkey);
        }

        /// <summary>
        /// imzalanan is field [0] and imza is field [1]; both must be non-null before Encode.
        /// </summary>
        public DepoASNKokSertifika imzalanan;
	    public DepoASNRawImza imza;

		public DepoASNImza()
        {
            Init();
        }
        public DepoASNImza(DepoASNKokSertifika imzalanan_, DepoASNRawImza imza_)
        {
            imzalanan = imzalanan_; imza = imza_;
        }

        public void Init()
        {
            imzalanan = null; imza = null;
        }

        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            int _aali_elemLen = explicitTagging ? MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE) : implicitLength;
            Init();
            Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext _aali_lenCtxt = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext(buffer, _aali_elemLen);
            Com.Objsys.Asn1.Runtime.IntHolder _aali_elemTag = new Com.Objsys.Asn1.Runtime.IntHolder();

            // Both parts are decoded implicitly, so the [0] tag replaces their own SEQUENCE tag
            // and its length bounds the inner decode.
            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 0, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                imzalanan = new DepoASNKokSertifika();
                imzalanan.Decode(buffer, false, _aali_elemTag.mValue);
                // If [0] declares 120 bytes and the inner decode consumes any other count,
                // Asn1InvalidLengthException is thrown, unless the length is -9999.
                if (buffer.ByteCount - _aali_startBC != _aali_elemTag.mValue && _aali_elemTag.mValue != -9999)
                {
                    throw new Com.Objsys.Asn1.Runtime.Asn1InvalidLengthException();
                }
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            if (_aali_lenCtxt.MatchElemTag(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 1, _aali_elemTag, true))
            {
                int _aali_startBC = buffer.ByteCount;
                imza = new DepoASNRawImza();
                imza.Decode(buffer, false, _aali_elemTag.mValue);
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

        public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            int _aal_totalLen = 0;
            int _aal_seqLen;

            // imza goes in first because the buffer grows toward the front; the returned total
            // covers both headers and both contents.
            _aal_seqLen = imza.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 1, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            _aal_seqLen = imzalanan.Encode(buffer, false);
            _aal_seqLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.CONTEXT_SPECIFIC, Com.Objsys.Asn1.Runtime.Asn1Tag.CONSTRUCTED, 0, _aal_seqLen);
            _aal_totalLen += _aal_seqLen;

            if (explicitTagging)
            {
                _aal_totalLen += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, _aal_totalLen);
            }
            return _aal_totalLen;
        }

        /// <summary>
        /// Prints a name line, each set part one level deeper, then a closing line; a null part is
        /// skipped.
        /// </summary>
        public override void Print(System.IO.TextWriter _out, String _varName, int _level)
        {
            Indent(_out, _level); _out.WriteLine(_varName + ja.jd.A());
            if (imzalanan != null) imzalanan.Print(_out, ja.jd.FD(), _level + 1);
            if (imza != null) imza.Print(_out, ja.jd.Fd(), _level + 1);
            Indent(_out, _level); _out.WriteLine(ja.jd.b());
        }
    }
}
