/*
 * Models a CHOICE among three alternatives, told apart by their universal tags: a NULL for choice
 * 1, an object identifier for choice 2, and an ECParameters SEQUENCE for choice 3. Decode peeks at
 * the next tag, rewinds, and lets the matching element decode itself with its own tag. Encode
 * casts the stored element according to the choice ID and writes it, adding no tag of its own.
 */
using Com.Objsys.Asn1.Runtime;
using System;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.algorithms
{
	public class EcpkParameters : Asn1Choice
	{
		public const byte _IMPLICITLYCA = 1;

		public const byte _NAMEDCURVE = 2;

		public const byte _ECPARAMETERS = 3;

		/// <summary>
		/// The name Print uses for the current element; any choice ID other than 1 to 3 falls
		/// through to the default string.
		/// </summary>
		public override string ElemName
		{
			get
			{
				switch (choiceID)
				{
				case 1:
					return ja.jd.ID();
				case 2:
					return ja.jd.Id();
				case 3:
					return ja.jd.IE();
				default:
					return ja.jd.D();
				}
			}
		}

		static EcpkParameters()
		{
			SetKey2(_algorithmsValues._rtkey);
		}

		public EcpkParameters()
		{
		}

		public EcpkParameters(byte choiceId_, Asn1Type element_)
		{
			SetElement((int)choiceId_, element_);
		}

		public void Set_implicitlyCA()
		{
			// The implicitlyCA alternative carries no data, so the shared NULL value stands for
			// it.
			SetElement(1, Asn1Null.NULL_VALUE);
		}

		public void Set_namedCurve(Asn1ObjectIdentifier value)
		{
			SetElement(2, value);
		}

		public void Set_ecParameters(ECParameters value)
		{
			SetElement(3, value);
		}

		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// The explicitTagging and implicitLength arguments are not used, because a CHOICE is
			// identified only by its element's own tag.
			Asn1Tag asn1Tag = new Asn1Tag();
			((Asn1DecodeBuffer)buffer).Mark();
			int len = buffer.DecodeTagAndLength(asn1Tag);
			// 0, 0, 5 is the universal primitive NULL tag; 6 below is OBJECT IDENTIFIER, and 0,
			// 32, 16 is a constructed SEQUENCE.
			if (asn1Tag.Equals(0, 0, 5))
			{
				((Asn1DecodeBuffer)buffer).Reset();
				Asn1Null asn1Null = new Asn1Null();
				((Asn1Type)asn1Null).Decode(buffer, true, len);
				SetElement(1, asn1Null);
			}
			else if (asn1Tag.Equals(0, 0, 6))
			{
				((Asn1DecodeBuffer)buffer).Reset();
				Asn1ObjectIdentifier asn1ObjectIdentifier = new Asn1ObjectIdentifier();
				((Asn1Type)asn1ObjectIdentifier).Decode(buffer, true, len);
				SetElement(2, asn1ObjectIdentifier);
			}
			else if (asn1Tag.Equals(0, 32, 16))
			{
				((Asn1DecodeBuffer)buffer).Reset();
				ECParameters eCParameters = new ECParameters();
				eCParameters.Decode(buffer, true, len);
				SetElement(3, eCParameters);
			}
			else
			{
				// For any other tag no element is set and decoding stops here.
				throw new Asn1InvalidChoiceOptionException(buffer, asn1Tag);
			}
		}

		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int totalLen = 0;
			int elemLen;
			// Each case casts the stored element to the type for that ID; an element of another
			// type passed through the two-argument constructor makes the cast throw.
			switch (choiceID)
			{
			case 1:
				elemLen = ((Asn1Type)((Asn1Null)(object)GetElement())).Encode(buffer, true);
				totalLen += elemLen;
				break;
			case 2:
				elemLen = ((Asn1Type)((Asn1ObjectIdentifier)(object)GetElement())).Encode(buffer, true);
				totalLen += elemLen;
				break;
			case 3:
				elemLen = ((ECParameters)(object)GetElement()).Encode(buffer, true);
				totalLen += elemLen;
				break;
			default:
				// Reached when no alternative was set or an unknown ID was given to the
				// constructor.
				throw new Asn1InvalidChoiceOptionException();
			}
			return totalLen;
		}

		public override void Print(TextWriter _out, string _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + ja.jd.A());
			if (element != null)
			{
				element.Print(_out, ElemName, _level + 1);
			}
			Indent(_out, _level);
			_out.WriteLine(ja.jd.b());
		}
	}
}
