/*
 * Models a CHOICE between a PredefinedBiometricType integer (choice 1) and an object identifier
 * (choice 2). Decode peeks at the next tag, rewinds, and lets the matching alternative decode
 * itself from its tag, storing it under its choice number. Encode switches on choiceID and writes
 * only the selected alternative with its own tag. ElemName and Print use the same numbers to label
 * the stored element.
 */
using Com.Objsys.Asn1.Runtime;
using System;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	public class TypeOfBiometricData:Asn1Choice
	{
      public const byte _PREDEFINEDBIOMETRICTYPE = 1;
      public const byte _BIOMETRICDATAOID = 2;
      static TypeOfBiometricData()
		{
			Asn1Type.SetKey2(_PKIXqualifiedValues._rtkey);
		}
		public TypeOfBiometricData()
		{
		}
		public TypeOfBiometricData(byte choiceId_, Asn1Type element_)
		{
			SetElement((int)choiceId_, element_);
		}

		public override string ElemName
		{
         get
         {
            switch (choiceID)
            {
               case 1:
                  return ja.jd.dB();
               case 2:
                  return ja.jd.db();
               default:
                  return ja.jd.D();
            }
         }
      }

		public void Set_predefinedBiometricType(PredefinedBiometricType value)
		{
			SetElement(1, value);
		}
		public void Set_biometricDataOid(Asn1ObjectIdentifier value)
		{
			SetElement(2, value);
		}
      public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			Asn1Tag asn1Tag = new Asn1Tag();
			// Mark and the Reset calls below let the tag be read only to pick an alternative; the
			// chosen type then matches that tag again because it decodes with explicit tagging.
			buffer.Mark();
			int num = buffer.DecodeTagAndLength(asn1Tag);
			// Universal primitive tag 2 is INTEGER and tag 6 is OBJECT IDENTIFIER; any other tag
			// raises Asn1InvalidChoiceOptionException.
			if (asn1Tag.Equals((short)0, 0, 2))
			{
            buffer.Reset();
				PredefinedBiometricType predefinedBiometricType = new PredefinedBiometricType();
				predefinedBiometricType.Decode(buffer, true, num);
				SetElement(1, predefinedBiometricType);
				return;
			}
			if (asn1Tag.Equals((short)0, 0, 6))
			{
            buffer.Reset();
				Asn1ObjectIdentifier asn1ObjectIdentifier = new Asn1ObjectIdentifier();
				asn1ObjectIdentifier.Decode(buffer, true, num);
				SetElement(2, asn1ObjectIdentifier);
				return;
			}
			throw new Asn1InvalidChoiceOptionException(buffer, asn1Tag);
		}
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			int num = 0;
			switch (choiceID)
			{
				case 1:
				{
					// The cast needs choice 1 to hold a PredefinedBiometricType; the two-argument
					// constructor accepts any Asn1Type, so a mismatched pair fails here with
					// InvalidCastException.
					int num2 = ((PredefinedBiometricType)GetElement()).Encode(buffer, true);
					num += num2;
					break;
				}
				case 2:
				{
					int num3 = ((Asn1ObjectIdentifier)GetElement()).Encode(buffer, true);
					num += num3;
					break;
				}
				default:
                // Any choiceID other than 1 or 2 is rejected before anything is written.
                throw new Asn1InvalidChoiceOptionException();
			}
			return num;
		}
		public override void Print(TextWriter textWriter_out, string text_varName, int _level)
		{
			this.Indent(textWriter_out, _level);
         textWriter_out.WriteLine(text_varName + ja.jd.A());
			if (element != null)
			{
				element.Print(textWriter_out, this.ElemName, _level + 1);
			}
			this.Indent(textWriter_out, _level);
         textWriter_out.WriteLine(ja.jd.b());
		}
	}
}
