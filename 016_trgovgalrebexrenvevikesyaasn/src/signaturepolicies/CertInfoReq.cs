using System;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	using Com.Objsys.Asn1.Runtime;

	/// <summary>
	/// An enumerated value limited to none (0), signerOnly (1) and fullPath (2). The constructor is
	/// protected, so values come from the named factories or ValueOf.
	/// </summary>
	public class CertInfoReq : Asn1Enumerated
	{
		/// <summary> Basic constructor.</summary>
		static CertInfoReq()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}

		protected CertInfoReq(int value_) : base(value_)
		{
		}

		/* 
		* none (0)
		* signerOnly (1)
		* fullPath (2)
		*/

		private static CertInfoReq none_ = null;
		private static CertInfoReq signerOnly_ = null;
		private static CertInfoReq fullPath_ = null;

		public static CertInfoReq none()
		{
			// Each factory creates its instance on the first call and returns that same object on
			// every later call.
			if (none_ == null)
				none_ = new CertInfoReq(0);
			return none_;
		}

		public static CertInfoReq signerOnly()
		{
			if (signerOnly_ == null)
				signerOnly_ = new CertInfoReq(1);
			return signerOnly_;
		}

		public static CertInfoReq fullPath()
		{
			if (fullPath_ == null)
				fullPath_ = new CertInfoReq(2);
			return fullPath_;
		}

		/// <summary> Returns the named number represented by a given value.
		/// 
		/// </summary>
		/// <param name="_value">Value for named number.
		/// </param>
		/// <returns> Named number object.
		/// </returns>
		public static CertInfoReq ValueOf(int _value)
		{
			
			// Any value outside 0 to 2 throws instead of producing an unnamed instance.
			switch (_value)
			{
				
				case 0: 
					return none();
				
				case 1: 
					return signerOnly();
				
				case 2: 
					return fullPath();
				
				default: 
					throw new Asn1InvalidEnumException(_value);
				
			}
		}

		/// <summary> Decodes value from the specified buffer.
		/// 
		/// </summary>
		/// <param name="buffer">Buffer containing encoded data.
		/// </param>
		/// <param name="explicitTagging">true if called from a generated class.
		/// </param>
		/// <param name="implicitLength">number of octets used by the enclosing
		/// object. This parameter is ignored when explicitTagging
		/// is true.
		/// </param>
		public override void  Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			base.Decode(buffer, explicitTagging, implicitLength);

			// The base decode accepts any integer, so out-of-range values are rejected here, after
			// they are read.
			if (mValue < 0 || mValue > 2)
			{
				throw new Asn1InvalidEnumException(mValue);
			}
		}

		/// <summary> Encodes value using the specified buffer.
		/// 
		/// </summary>
		/// <param name="buffer">Buffer for encoded data.
		/// </param>
		/// <param name="explicitTagging">true if called from a generated class.
		/// </param>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{

			// An out-of-range value is refused before any octet is written.
			if (mValue < 0 || mValue > 2)
			{
				throw new Asn1InvalidEnumException(mValue);
			}

			return base.Encode(buffer, explicitTagging);
		}

		/// <summary> Returns a string representation of the value.</summary>
		/// <returns> String representation.
		/// </returns>
		public override System.String ToString()
		{
			
			// Out-of-range values show as "<unknown>" instead of throwing, so Print always
			// completes.
			switch (mValue)
			{
				
				
				case 0: 
					return "none";
				
				
				case 1: 
					return "signerOnly";
				
				
				case 2: 
					return "fullPath";
				
				default: 
					return "<unknown>";
				
			}
		}

		/// <summary> Prints the value.</summary>
		/// <param name="out">Writer used for printing.
		/// </param>
		/// <param name="varName">Name of value.
		/// </param>
		/// <param name="level">Indentation level.
		/// </param>
		public override void  Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= " + ToString());
		}
	}
}
