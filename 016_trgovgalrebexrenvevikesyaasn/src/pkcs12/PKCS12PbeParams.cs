/*
 * Models PKCS#12 password-based encryption parameters as a SEQUENCE of a salt OCTET STRING
 * followed by an INTEGER iteration count. Decode clears both fields and then requires each one in
 * that order. If a tag does not match, it throws Asn1MissingRequiredException. Encode writes
 * iterations before salt because the buffer grows backward, so the output still reads salt first.
 * Print skips fields that are null.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{
	public class PKCS12PbeParams : Asn1Type
	{
		static PKCS12PbeParams()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public Asn1OctetString salt;

		public Asn1Integer iterations;

        public PKCS12PbeParams()
        {
            Init();
        }

		public PKCS12PbeParams(Asn1OctetString salt_, Asn1Integer iterations_)
		{
			this.salt = salt_;
			this.iterations = iterations_;
		}
		/// <summary>
		/// Convenience form that wraps raw salt bytes and a plain iteration count in their ASN.1
		/// types.
		/// </summary>
		public PKCS12PbeParams(byte[] salt_, long iterations_)
		{
			this.salt = new Asn1OctetString(salt_);
			this.iterations = new Asn1Integer(iterations_);
		}



		public void Init()
		{
			salt = null;
			iterations = null;
		}


		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength )
		{
			int implLen_e1e = explicitTagging
				 ? Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE)
				 : implicitLength;
			// Fields are reset before decoding so values from an earlier use do not survive; if a
			// later field throws, the fields decoded so far stay set.
			Init();

			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext subBuffer_161 = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, implLen_e1e);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder_693 = new Com.Objsys.Asn1.Runtime.IntHolder ();
			// Universal class, primitive form, tag number 4 is OCTET STRING; the matched length
			// lands in lenHolder and is handed to Decode as the implicit length.
			if (subBuffer_161.MatchElemTag((short)0x00, (short)0x00, 0x04, lenHolder_693, false))
            {
                salt = new Com.Objsys.Asn1.Runtime.Asn1OctetString();
                salt.Decode(buffer, true, lenHolder_693.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // Tag number 2 is INTEGER; it must follow the salt, so input with the two fields
            // swapped throws.
            if (subBuffer_161.MatchElemTag((short)0x00, (short)0x00, 0x02, lenHolder_693, false))
            {
                iterations = new Com.Objsys.Asn1.Runtime.Asn1Integer();
                iterations.Decode(buffer, true, lenHolder_693.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

            // After an indefinite-length SEQUENCE, the trailing end-of-contents tag is consumed.
            if (explicitTagging && implLen_e1e == -9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging )
		{
			int totalLength_178 = 0;

			int len_a42;

			// Both fields must be set. For example, an 8-byte salt encodes to 10 bytes and 2048
			// iterations to 4 bytes (02 02 08 00), giving 14, and the SEQUENCE header adds 2 for
			// 16.
			len_a42 = iterations.Encode(buffer, true);
			totalLength_178 += len_a42;
			len_a42 = salt.Encode(buffer, true);
			totalLength_178 += len_a42;

			if (explicitTagging)
				totalLength_178 += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalLength_178);

			return totalLength_178;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine( _varName + " ::= { ");
			if (salt != null) {
				salt.Print (_out, ("salt"), _level + 1);
			}
			if (iterations != null) {
				iterations.Print (_out, ("iterations"), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
