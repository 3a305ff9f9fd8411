/*
 * Models the request-operation ENUMERATED used by ESYACAControlReqMsg, allowing the eight values 0
 * to 7 named in the nested Value class. One static accessor per value creates its instance on
 * first use and returns that same object afterwards, and ValueOf dispatches a decoded integer to
 * the right accessor. Decode checks the value after the base class reads it and Encode checks it
 * before writing, both throwing Asn1InvalidEnumException outside the range. ToString names the
 * value and Print writes it in value notation.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAControlReqMsg_islemtipi : Asn1Enumerated
	{
		/// <summary>
		/// Backing fields for the cached instances, paired with values 0 to 7 in declaration order:
		/// A is 0, a is 1, B is 2, b is 3, C is 4, c is 5, D is 6 and d is 7.
		/// </summary>
		private static ESYACAControlReqMsg_islemtipi A;
		private static ESYACAControlReqMsg_islemtipi a;
		private static ESYACAControlReqMsg_islemtipi B;
		private static ESYACAControlReqMsg_islemtipi b;
		private static ESYACAControlReqMsg_islemtipi C;
		private static ESYACAControlReqMsg_islemtipi c;
		private static ESYACAControlReqMsg_islemtipi D;
		private static ESYACAControlReqMsg_islemtipi d;

		/// <summary>
		/// These numbers match the ones the accessors pass to the constructor and the ones ValueOf
		/// accepts. A new value has to be added to all three, to the Decode and Encode checks, and
		/// to ToString.
		/// </summary>
		public class Value
		{
			public const int initCA = 0;
			public const int startCA = 1;
			public const int stopCA = 2;
			public const int startCRLService = 3;
			public const int stopCRLService = 4;
			public const int getStatus = 5;
			public const int onaylandi = 6;
			public const int reddedildi = 7;
		}
		
		static ESYACAControlReqMsg_islemtipi()
		{
			SetKey2(_esyaValues._rtkey);
		}

		/// <summary>
		/// The constructor is protected, so within this file the only instances created are the
		/// shared ones from the accessors.
		/// </summary>
		protected ESYACAControlReqMsg_islemtipi(int value_) : base(value_)
		{
		}

		/// <summary>
		/// Lazy creation: the first call stores the value-0 instance in A, and later calls return
		/// it.
		/// </summary>
		public static ESYACAControlReqMsg_islemtipi initCA()
		{
			if (A == null)
			{
				A = new ESYACAControlReqMsg_islemtipi(0);
			}
			return A;
		}

		public static ESYACAControlReqMsg_islemtipi startCA()
		{
			if (a == null)
			{
				a = new ESYACAControlReqMsg_islemtipi(1);
			}
			return a;
		}

		public static ESYACAControlReqMsg_islemtipi stopCA()
		{
			if (B == null)
			{
				B = new ESYACAControlReqMsg_islemtipi(2);
			}
			return B;
		}

		public static ESYACAControlReqMsg_islemtipi startCRLService()
		{
			if (b == null)
			{
				b = new ESYACAControlReqMsg_islemtipi(3);
			}
			return b;
		}

		public static ESYACAControlReqMsg_islemtipi stopCRLService()
		{
			if (C == null)
			{
				C = new ESYACAControlReqMsg_islemtipi(4);
			}
			return C;
		}

		public static ESYACAControlReqMsg_islemtipi getStatus()
		{
			if (c == null)
			{
				c = new ESYACAControlReqMsg_islemtipi(5);
			}
			return c;
		}

		public static ESYACAControlReqMsg_islemtipi onaylandi()
		{
			if (D == null)
			{
				D = new ESYACAControlReqMsg_islemtipi(6);
			}
			return D;
		}

		public static ESYACAControlReqMsg_islemtipi reddedildi()
		{
			if (d == null)
			{
				d = new ESYACAControlReqMsg_islemtipi(7);
			}
			return d;
		}

		/// <summary>
		/// Example: a decoded 5 returns the getStatus instance, while 8 throws
		/// Asn1InvalidEnumException before any instance is made.
		/// </summary>
		public static ESYACAControlReqMsg_islemtipi ValueOf(int _value)
		{
			switch (_value)
			{
				
				case 0: 
					return ESYACAControlReqMsg_islemtipi.initCA();
				
				case 1: 
					return ESYACAControlReqMsg_islemtipi.startCA();
				
				case 2: 
					return ESYACAControlReqMsg_islemtipi.stopCA();
				
				case 3: 
					return ESYACAControlReqMsg_islemtipi.startCRLService();
				
				case 4: 
					return ESYACAControlReqMsg_islemtipi.stopCRLService();
				
				case 5: 
					return ESYACAControlReqMsg_islemtipi.getStatus();
				
				case 6: 
					return ESYACAControlReqMsg_islemtipi.onaylandi();
				
				case 7: 
					return ESYACAControlReqMsg_islemtipi.reddedildi();
				
				default: 
					throw new Asn1InvalidEnumException(_value);
				
			}
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// Runs after base.Decode has set mValue, so the object still holds the rejected value
			// when the exception is thrown.
			if (mValue != Value.initCA && mValue != Value.startCA && mValue != Value.stopCA && mValue != Value.startCRLService && mValue != Value.stopCRLService && mValue != Value.getStatus && mValue != Value.onaylandi && mValue != Value.reddedildi)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}

		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			if (mValue != Value.initCA && mValue != Value.startCA && mValue != Value.stopCA && mValue != Value.startCRLService && mValue != Value.stopCRLService && mValue != Value.getStatus && mValue != Value.onaylandi && mValue != Value.reddedildi)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
			return base.Encode(buffer, explicitTagging);
		}

		/// <summary>
		/// Unlike ValueOf, an unknown value does not throw here; it yields UNKNOWN.
		/// </summary>
		public override System.String ToString()
		{
			switch (mValue)
			{
				
				case Value.initCA: 
					return "initCA";
				
				case Value.startCA: 
					return "startCA";
				
				case Value.stopCA: 
					return "stopCA";
				
				case Value.startCRLService: 
					return "startCRLService";
				
				case Value.stopCRLService: 
					return "stopCRLService";
				
				case Value.getStatus: 
					return "getStatus";
				
				case Value.onaylandi: 
					return "onaylandi";
				
				case Value.reddedildi: 
					return "reddedildi";
				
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
