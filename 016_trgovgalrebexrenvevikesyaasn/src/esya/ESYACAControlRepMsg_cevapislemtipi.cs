/*
 * Models an ASN.1 ENUMERATED with four allowed values, 0 to 3, named by the nested Value
 * constants. Instances are handed out as lazily created shared objects through one static method
 * per value, and ValueOf maps a decoded integer to the matching one. Decode and Encode both reject
 * any value outside the four by throwing Asn1InvalidEnumException, while ToString and Print give
 * the name or UNKNOWN.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAControlRepMsg_cevapislemtipi : Asn1Enumerated
	{
		/// <summary>
		/// Cached instances, one per value in order 0 to 3; each stays null until its accessor is
		/// first called.
		/// </summary>
		private static ESYACAControlRepMsg_cevapislemtipi A;
		private static ESYACAControlRepMsg_cevapislemtipi a;
		private static ESYACAControlRepMsg_cevapislemtipi B;
		private static ESYACAControlRepMsg_cevapislemtipi b;

		public class Value
		{
			public const int sifrecozme = 0;
			public const int slotsecparolagir = 1;
			public const int mesajGoster = 2;
			public const int onayIste = 3;
		}
		
		static ESYACAControlRepMsg_cevapislemtipi()
		{
			SetKey2(_esyaValues._rtkey);
		}

		/// <summary>
		/// The constructor is protected, so other code obtains instances through the static
		/// accessors or ValueOf.
		/// </summary>
		protected ESYACAControlRepMsg_cevapislemtipi(int value_) : base(value_)
		{
		}

		/// <summary>
		/// Creates the value-0 instance on the first call and returns the same object afterwards.
		/// </summary>
		public static ESYACAControlRepMsg_cevapislemtipi sifrecozme()
		{
			if (A == null)
			{
				A = new ESYACAControlRepMsg_cevapislemtipi(0);
			}
			return A;
		}

		public static ESYACAControlRepMsg_cevapislemtipi slotsecparolagir()
		{
			if (a == null)
			{
				a = new ESYACAControlRepMsg_cevapislemtipi(1);
			}
			return a;
		}

		public static ESYACAControlRepMsg_cevapislemtipi mesajGoster()
		{
			if (B == null)
			{
				B = new ESYACAControlRepMsg_cevapislemtipi(2);
			}
			return B;
		}

		public static ESYACAControlRepMsg_cevapislemtipi onayIste()
		{
			if (b == null)
			{
				b = new ESYACAControlRepMsg_cevapislemtipi(3);
			}
			return b;
		}

		/// <summary>
		/// For example, ValueOf(2) returns the mesajGoster instance and ValueOf(4) throws
		/// Asn1InvalidEnumException.
		/// </summary>
		public static ESYACAControlRepMsg_cevapislemtipi ValueOf(int _value)
		{
			switch (_value)
			{
				
				case 0: 
					return ESYACAControlRepMsg_cevapislemtipi.sifrecozme();
				
				case 1: 
					return ESYACAControlRepMsg_cevapislemtipi.slotsecparolagir();
				
				case 2: 
					return ESYACAControlRepMsg_cevapislemtipi.mesajGoster();
				
				case 3: 
					return ESYACAControlRepMsg_cevapislemtipi.onayIste();
				
				default: 
					throw new Asn1InvalidEnumException(_value);
				
			}
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// The check runs after the base class has read the value into mValue, and throws for
			// anything outside 0 to 3.
			if (mValue != Value.sifrecozme && mValue != Value.slotsecparolagir && mValue != Value.mesajGoster && mValue != Value.onayIste)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}

		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Checked before writing, so this method puts nothing in the buffer for an
			// out-of-range mValue.
			if (mValue != Value.sifrecozme && mValue != Value.slotsecparolagir && mValue != Value.mesajGoster && mValue != Value.onayIste)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
			return base.Encode(buffer, explicitTagging);
		}

		/// <summary>
		/// Falls back to UNKNOWN rather than throwing, so Print works for any mValue.
		/// </summary>
		public override System.String ToString()
		{
			switch (mValue)
			{
				
				case Value.sifrecozme: 
					return "sifrecozme";
				
				case Value.slotsecparolagir: 
					return "slotsecparolagir";
				
				case Value.mesajGoster: 
					return "mesajGoster";
				
				case Value.onayIste: 
					return "onayIste";
				
				default: 
					return "UNKNOWN";
				
			}
		}

		public  override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			this.Indent(_out, _level);
			_out.WriteLine(_varName + " ::= " + ToString());
		}
	}
}
