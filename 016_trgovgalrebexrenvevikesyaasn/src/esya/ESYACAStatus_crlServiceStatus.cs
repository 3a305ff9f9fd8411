/*
 * Models the ENUMERATED CRL service status inside ESYACAStatus, using the same numbers 0, 1 and 2
 * and the same names as the certification service status, though the two are separate types. Each
 * value has one lazily created instance, ValueOf maps decoded integers to them, and Decode and
 * Encode both refuse numbers outside the range with Asn1InvalidEnumException. ToString and Print
 * report the name or UNKNOWN.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAStatus_crlServiceStatus : Asn1Enumerated
	{
		/// <summary>
		/// Lazily filled cache: A for 0, a for 1, B for 2.
		/// </summary>
		private static ESYACAStatus_crlServiceStatus A;
		private static ESYACAStatus_crlServiceStatus a;
		private static ESYACAStatus_crlServiceStatus B;

		public class Value
		{
			public const int notstarted = 0;
			public const int started = 1;
			public const int stopped = 2;
		}
		
		static ESYACAStatus_crlServiceStatus()
		{
			SetKey2(_esyaValues._rtkey);
		}

		protected ESYACAStatus_crlServiceStatus(int value_) : base(value_)
		{
		}

		public static ESYACAStatus_crlServiceStatus notstarted()
		{
			if (A == null)
			{
				A = new ESYACAStatus_crlServiceStatus(0);
			}
			return A;
		}

		public static ESYACAStatus_crlServiceStatus started()
		{
			if (a == null)
			{
				a = new ESYACAStatus_crlServiceStatus(1);
			}
			return a;
		}

		public static ESYACAStatus_crlServiceStatus stopped()
		{
			if (B == null)
			{
				B = new ESYACAStatus_crlServiceStatus(2);
			}
			return B;
		}

		/// <summary>
		/// Example: a decoded 2 yields the stopped instance, while 5 throws
		/// Asn1InvalidEnumException.
		/// </summary>
		public static ESYACAStatus_crlServiceStatus ValueOf(int _value)
		{
			switch (_value)
			{
				
				case 0: 
					return ESYACAStatus_crlServiceStatus.notstarted();
				
				case 1: 
					return ESYACAStatus_crlServiceStatus.started();
				
				case 2: 
					return ESYACAStatus_crlServiceStatus.stopped();
				
				default: 
					throw new Asn1InvalidEnumException(_value);
				
			}
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// Rejects any value the base class stored in mValue that this type does not define.
			if (mValue != Value.notstarted && mValue != Value.started && mValue != Value.stopped)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}

		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Validated before base.Encode so that only 0, 1 or 2 is ever written.
			if (mValue != Value.notstarted && mValue != Value.started && mValue != Value.stopped)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
			return base.Encode(buffer, explicitTagging);
		}

		/// <summary>
		/// Returns UNKNOWN for undefined values rather than throwing, so printing never fails on
		/// the value.
		/// </summary>
		public override System.String ToString()
		{
			switch (mValue)
			{
				
				case Value.notstarted: 
					return "notstarted";
				
				case Value.started: 
					return "started";
				
				case Value.stopped: 
					return "stopped";
				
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
