/*
 * Holds a realm string and a PrincipalName and converts them to and from BER as a SEQUENCE whose
 * two members are wrapped in explicit context tags [0] and [1]. Decode fills the fields from a
 * buffer and Encode writes them back. Equals, GetHashCode and Print work on the same two fields.
 * Both members are required: decoding throws if either tag is missing, and Encode reads both
 * fields without a null check.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	using System;
	using System.IO;
	using Com.Objsys.Asn1.Runtime;
	public class KRB5PrincipalName : Asn1Type
	{
		static KRB5PrincipalName() {
			SetKey2(_KerberosValues._rtkey);
		}
		/// <summary>Create a new empty instance </summary>
		public KRB5PrincipalName() {
			Init();
		}

		/// <summary>Create a populated instance in one step </summary>
		public KRB5PrincipalName(Asn1GeneralString realm_,
								 PrincipalName principalName_) {
			this.realm = realm_;
			this.principalName = principalName_;
		}

		public KRB5PrincipalName(String realm_,
								 PrincipalName principalName_) {
			this.realm = new Asn1GeneralString(realm_);
			this.principalName = principalName_;
		}

        #region Fields

		public Asn1GeneralString realm;
		public PrincipalName principalName;

        #endregion



        #region Methods


		public void Init() {
			realm = null;
			principalName = null;
		}

		public override bool Equals(Object obj) {
			if (this == obj)
				return true;

			if (!(obj is KRB5PrincipalName))
				return false;

			KRB5PrincipalName other = (KRB5PrincipalName) obj;
	
			// Two null realms count as equal, a null on one side only makes the objects unequal,
			// and otherwise the realm's own Equals decides.
			if (this.realm == null) {
				if (other.realm != null) 
					return false;
			}
			else if (!this.realm.Equals(other.realm)) {
				return false;
			}
		
			if (this.principalName == null) {
				if (other.principalName != null) 
					return false;
			}
			else if (!this.principalName.Equals(other.principalName)) {
				return false;
			}

			return true;
		}
		/// <summary>
		/// Starts at 1 and folds in each non-null field as 31*result + hash, so both fields null
		/// gives 1 and only a realm of hash h gives 31 + h.
		/// </summary>
		public override int GetHashCode() {
			int result = 1;
			if (this.realm != null)
				result = 31*result + this.realm.GetHashCode();
			if (this.principalName != null)
				result = 31*result + this.principalName.GetHashCode();

			return result;
		}
        #endregion




        #region Encoding and Decoding



		/// <summary>This method decodes a KRB5PrincipalName from the provided BER buffer</summary>
		public override void Decode(Asn1BerDecodeBuffer buffer,bool explicitTagging, int implicitLength)  {
			// With explicit tagging the outer SEQUENCE tag is read here and its length bounds the
			// context; otherwise the caller has already read the tag and passes its length in.
			int sectionLength = (int)(explicitTagging ? MatchTag(buffer, Asn1Tag.SEQUENCE) : implicitLength);
			Init();
			Asn1BerDecodeContext context = new Asn1BerDecodeContext(buffer, sectionLength);
			IntHolder len = new IntHolder();

			if (context.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 0, len, true)) {
				realm = new Asn1GeneralString();
				// The [0] tag is explicit, so the GeneralString inside still carries its own tag
				// and is decoded with explicitTagging true.
				realm.Decode(buffer, true, len.mValue);
			}
			else throw new Asn1MissingRequiredException(buffer);

			if (context.MatchElemTag(Asn1Tag.CONTEXT_SPECIFIC, Asn1Tag.CONSTRUCTED, 1, len, true)) {
				// The byte counts before and after are compared with the [1] length, so a
				// PrincipalName that reads more or fewer bytes than its wrapper declares is
				// rejected, unless that length is -9999.
				int savedLength1 = (int)buffer.ByteCount;
				principalName = new PrincipalName();
				principalName.Decode(buffer, true, len.mValue);
				if ((buffer.ByteCount - savedLength1) != len.mValue && len.mValue != -9999)
					throw new Asn1InvalidLengthException();
			}
			else throw new Asn1MissingRequiredException(buffer);

		}



		/// <summary>This method encodes this KRB5PrincipalName to the provided BER buffer</summary>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)  {

			int totalLength = 0;
			int sectionLength;

			// The encode buffer is filled from the end toward the front, so the last member is
			// written first and the output reads realm then principalName.
			sectionLength = principalName.Encode(buffer, true);
			sectionLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
				Asn1Tag.CONSTRUCTED, 1, sectionLength);
			totalLength += sectionLength;

			sectionLength = realm.Encode(buffer, true);
			sectionLength += buffer.EncodeTagAndLength(Asn1Tag.CONTEXT_SPECIFIC,
				Asn1Tag.CONSTRUCTED, 0, sectionLength);
			totalLength += sectionLength;

			if (explicitTagging) {
				totalLength += buffer.EncodeTagAndLength(Asn1Tag.SEQUENCE, totalLength);
			}

			return totalLength;
		}

        #endregion



        #region Printing
		public override void Print(TextWriter _out, String _varName, int _level) {
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= {");
			if (realm != null) {
				realm.Print(_out, "realm", _level + 1);
			}
			if (principalName != null) {
				principalName.Print(_out, "principalName", _level + 1);
			}

            Indent(_out, _level);
			_out.WriteLine("}");
		}



        #endregion
	}
}
