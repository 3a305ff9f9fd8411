/*
 * Models the ENUMERATED certification service status inside ESYACAStatus, with the three values 0,
 * 1 and 2 named in the nested Value class. Shared instances are created lazily, one per value, and
 * are reached through the static accessors or ValueOf. Decode and Encode throw
 * Asn1InvalidEnumException for any other number, while ToString returns UNKNOWN instead.
 */
using System;

using System.IO;

using Com.Objsys.Asn1.Runtime;

using tr.gov.galrebex.renvevik.esya.asn.esya;

namespace tr.gov.galrebex.renvevik.esya.asn.esya
{
	public class ESYACAStatus_certificationServiceStatus : Asn1Enumerated
	{
		/// <summary>
		/// Cache for values 0, 1 and 2 in order; each is null until the matching accessor runs.
		/// </summary>
		private static ESYACAStatus_certificationServiceStatus A;
		private static ESYACAStatus_certificationServiceStatus a;
		private static ESYACAStatus_certificationServiceStatus B;

		public class Value
		{
			public const int notstarted = 0;
			public const int started = 1;
			public const int stopped = 2;
		}
		
		static ESYACAStatus_certificationServiceStatus()
		{
			SetKey2(_esyaValues._rtkey);
		}

		protected ESYACAStatus_certificationServiceStatus(int value_) : base(value_)
		{
		}

		/// <summary>
		/// Returns the value-0 instance, creating it only on the first call.
		/// </summary>
		public static ESYACAStatus_certificationServiceStatus notstarted()
		{
			if (A == null)
			{
				A = new ESYACAStatus_certificationServiceStatus(0);
			}
			return A;
		}

		public static ESYACAStatus_certificationServiceStatus started()
		{
			if (a == null)
			{
				a = new ESYACAStatus_certificationServiceStatus(1);
			}
			return a;
		}

		public static ESYACAStatus_certificationServiceStatus stopped()
		{
			if (B == null)
			{
				B = new ESYACAStatus_certificationServiceStatus(2);
			}
			return B;
		}

		/// <summary>
		/// ValueOf(1) returns started. ValueOf(3) throws, which makes ESYACAStatus.Decode fail too.
		/// </summary>
		public static ESYACAStatus_certificationServiceStatus ValueOf(int _value)
		{
			switch (_value)
			{
				
				case 0: 
					return ESYACAStatus_certificationServiceStatus.notstarted();
				
				case 1: 
					return ESYACAStatus_certificationServiceStatus.started();
				
				case 2: 
					return ESYACAStatus_certificationServiceStatus.stopped();
				
				default: 
					throw new Asn1InvalidEnumException(_value);
				
			}
		}

		public  override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);
			// Checked after the base read, so the exception reports the out-of-range number stored
			// in mValue.
			if (mValue != Value.notstarted && mValue != Value.started && mValue != Value.stopped)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}

		public  override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Checked before writing, so no bytes reach the buffer for an invalid value.
			if (mValue != Value.notstarted && mValue != Value.started && mValue != Value.stopped)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
			return base.Encode(buffer, explicitTagging);
		}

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
