/*
 * Models the required reply-status ENUMERATED of ESYACAControlRepMsg, allowing 0, 1 and 2 as named
 * by the nested Value constants. Each value has one lazily created shared instance returned by its
 * static accessor, and ValueOf picks among them when ESYACAControlRepMsg decodes. Decode and
 * Encode throw Asn1InvalidEnumException for values outside 0 to 2, while ToString and Print give
 * the name or UNKNOWN.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAControlRepMsg_donuskodu : Asn1Enumerated
	{
		/// <summary>
		/// Lazily created shared instances for values 0, 1 and 2, in that order.
		/// </summary>
		private static ESYACAControlRepMsg_donuskodu A;
		private static ESYACAControlRepMsg_donuskodu a;
		private static ESYACAControlRepMsg_donuskodu B;

		public class Value
		{
			public const int success = 0;
			public const int failure = 1;
			public const int needmoreinfo = 2;
		}
		
		static ESYACAControlRepMsg_donuskodu()
		{
			SetKey2(_esyaValues._rtkey);
		}

		protected ESYACAControlRepMsg_donuskodu(int value_) : base(value_)
		{
		}

		/// <summary>
		/// Returns the same value-0 object on each call after the first.
		/// </summary>
		public static ESYACAControlRepMsg_donuskodu success()
		{
			if (A == null)
			{
				A = new ESYACAControlRepMsg_donuskodu(0);
			}
			return A;
		}

		public static ESYACAControlRepMsg_donuskodu failure()
		{
			if (a == null)
			{
				a = new ESYACAControlRepMsg_donuskodu(1);
			}
			return a;
		}

		public static ESYACAControlRepMsg_donuskodu needmoreinfo()
		{
			if (B == null)
			{
				B = new ESYACAControlRepMsg_donuskodu(2);
			}
			return B;
		}

		/// <summary>
		/// Example: ValueOf(1) gives the failure instance, while ValueOf(3) or ValueOf(-1) throws
		/// Asn1InvalidEnumException.
		/// </summary>
		public static ESYACAControlRepMsg_donuskodu ValueOf(int _value)
		{
			switch (_value)
			{
				
				case 0: 
					return ESYACAControlRepMsg_donuskodu.success();
				
				case 1: 
					return ESYACAControlRepMsg_donuskodu.failure();
				
				case 2: 
					return ESYACAControlRepMsg_donuskodu.needmoreinfo();
				
				default: 
					throw new Asn1InvalidEnumException(_value);
				
			}
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// Rejects any decoded value other than 0, 1 or 2.
			if (mValue != Value.success && mValue != Value.failure && mValue != Value.needmoreinfo)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}

		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Validation comes before base.Encode, so nothing is written for an invalid value.
			if (mValue != Value.success && mValue != Value.failure && mValue != Value.needmoreinfo)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
			return base.Encode(buffer, explicitTagging);
		}

		public override System.String ToString()
		{
			switch (mValue)
			{
				
				case Value.success: 
					return "success";
				
				case Value.failure: 
					return "failure";
				
				case Value.needmoreinfo: 
					return "needmoreinfo";
				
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
