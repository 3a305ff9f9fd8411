using System;
using System.IO;
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.depo
{
	/// <summary>
	/// The signed part of a DepoASNImza, carried under constructed [0] with implicit tagging.
	/// The components of this type are not defined anywhere in the repository, so its content octets
	/// are kept as they are: Decode stores them and Encode writes them back unchanged.
	/// </summary>
	public class DepoASNKokSertifika : Asn1Type
	{
		public static readonly Asn1Tag _TAG = new Asn1Tag(Asn1Tag.CTXT, Asn1Tag.CONS, 0);

		public Asn1OctetString encodedContent;

		static DepoASNKokSertifika()
		{
			SetKey2(_depoValues._rtkey);
		}

		public DepoASNKokSertifika()
		{
			Init();
		}

		public DepoASNKokSertifika(byte[] encodedContent_)
		{
			encodedContent = new Asn1OctetString(encodedContent_);
		}

		public void Init()
		{
			encodedContent = null;
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			int len = explicitTagging ? MatchTag(buffer, _TAG) : implicitLength;
			Init();
			encodedContent = new Asn1OctetString();
			encodedContent.Decode(buffer, false, len);
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int len = encodedContent.Encode(buffer, false);
			if (explicitTagging)
				len += buffer.EncodeTagAndLength(_TAG, len);
			return len;
		}

		public override bool Equals(object obj)
		{
			DepoASNKokSertifika other = obj as DepoASNKokSertifika;
			if (other == null)
				return false;
			return encodedContent == null ? other.encodedContent == null : encodedContent.Equals(other.encodedContent);
		}

		public override int GetHashCode()
		{
			return encodedContent == null ? 0 : encodedContent.GetHashCode();
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level); _out.WriteLine(_varName + " ::= {");
			if (encodedContent != null)
				encodedContent.Print(_out, nameof(encodedContent), _level + 1);
			Indent(_out, _level); _out.WriteLine("}");
		}
	}
}
