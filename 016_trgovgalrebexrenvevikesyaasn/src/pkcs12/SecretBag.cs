/*
 * Models a PKCS#12 SecretBag: a SEQUENCE holding an object identifier for the secret's type and
 * the secret value wrapped in an explicit [0] tag. Decode requires both parts in that order and
 * throws Asn1MissingRequiredException if either is absent. Encode builds the value, then its [0]
 * wrapper, then the identifier, because the buffer is filled back to front. Print shows only
 * non-null fields.
 */
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{
	public class SecretBag : Asn1Type
	{
		static SecretBag()
		{
			SetKey2(_pkcs12Values._rtkey);
		}

		public Asn1ObjectIdentifier secretTypeId;

		public Asn1OpenType secretValue;

        public SecretBag()
        {
            Init();
        }

		public SecretBag(Asn1ObjectIdentifier secretTypeId_, Asn1OpenType secretValue_)
		{
			this.secretTypeId = secretTypeId_;
			this.secretValue = secretValue_;
		}
		public SecretBag(int[] secretTypeId_, Asn1OpenType secretValue_)
		{
			this.secretTypeId = new Asn1ObjectIdentifier(secretTypeId_);
			this.secretValue = secretValue_;
		}



		public void Init()
		{
			secretTypeId = null;
			secretValue = null;
		}


		public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength )
		{
			int implLen_83e = explicitTagging
				 ? Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag(buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE)
				 : implicitLength;
			// Clears both fields before decoding; if the value part throws, secretTypeId stays set
			// from this decode.
			Init();

			Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext subBuffer_4d5 = new Com.Objsys.Asn1.Runtime.Asn1BerDecodeContext (buffer, implLen_83e);
			Com.Objsys.Asn1.Runtime.IntHolder lenHolder_95f = new Com.Objsys.Asn1.Runtime.IntHolder ();
			// Universal class, primitive form, tag number 6 is OBJECT IDENTIFIER.
			if (subBuffer_4d5.MatchElemTag((short)0x00, (short)0x00, 0x06, lenHolder_95f, false))
            {
                secretTypeId = new Com.Objsys.Asn1.Runtime.Asn1ObjectIdentifier();
                secretTypeId.Decode(buffer, true, lenHolder_95f.mValue);
            }
            else
            {
                throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException(buffer);
            }

			// Context-specific class, constructed form, tag number 0: the explicit wrapper around
			// the secret value.
			if (subBuffer_4d5.MatchElemTag((short)0x80, (short)0x20, 0, lenHolder_95f, true)) 
			{
				secretValue = new Com.Objsys.Asn1.Runtime.Asn1OpenType();
				// The open type takes the whole inner encoding, tag included, whatever type it is.
				secretValue.Decode (buffer, true, 0);

				// The [0] wrapper may itself be indefinite-length, which needs its own
				// end-of-contents tag separate from the SEQUENCE's.
				if (lenHolder_95f.mValue == -9999)
					Com.Objsys.Asn1.Runtime.Asn1Type.MatchTag (buffer, Com.Objsys.Asn1.Runtime.Asn1Tag.EOC);
			} 
			else 
			{
				throw new Com.Objsys.Asn1.Runtime.Asn1MissingRequiredException (buffer);
			}

			if (explicitTagging && implLen_83e == -9999)
				MatchTag(buffer, Asn1Tag.EOC);
		}

		public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging )
		{
			int totalLength_c34 = 0;

			int len_a0f;

			// Both fields must be set. For example, a 10-byte value gets a 2-byte [0] header for
			// 12 bytes; that is added before the identifier so the wrapper length covers only the
			// value.
			len_a0f = secretValue.Encode(buffer, true);
			len_a0f += buffer.EncodeTagAndLength ((short)0x80, (short)0x20, 0, len_a0f);
			totalLength_c34 += len_a0f;
			len_a0f = secretTypeId.Encode(buffer, true);
			totalLength_c34 += len_a0f;

			if (explicitTagging)
				totalLength_c34 += buffer.EncodeTagAndLength(Com.Objsys.Asn1.Runtime.Asn1Tag.SEQUENCE, totalLength_c34);

			return totalLength_c34;
		}

		public override void Print(System.IO.TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine( _varName + " ::= { ");
			if (secretTypeId != null) {
				secretTypeId.Print (_out, ("secretTypeId"), _level + 1);
			}
			if (secretValue != null) {
				secretValue.Print (_out, ("secretValue"), _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine("}");
		}
	}
}
