using System;

namespace tr.gov.galrebex.renvevik.esya.asn.signaturepolicies
{
	using Com.Objsys.Asn1.Runtime;

	/// <summary>
	/// An enumerated value limited to signerOnly (1) and fullPath (2). Unlike CertInfoReq it has no
	/// none (0), so zero is invalid here. Values come from the factories or ValueOf.
	/// </summary>
	public class CertRefReq : Asn1Enumerated
	{
		/// <summary> Basic constructor.</summary>
		static CertRefReq()
		{
			Asn1Type.SetKey2(_signaturepoliciesValues._rtkey);
		}

		protected CertRefReq(int value_) : base(value_)
		{
		}

		/* 
		* signerOnly (1)
		* fullPath (2)
		*/

		private static CertRefReq signerOnly_ = null;
		private static CertRefReq fullPath_ = null;

		public static CertRefReq signerOnly()
		{
			// Created on the first call. Later calls return the same instance.
			if (signerOnly_ == null)
				signerOnly_ = new CertRefReq(1);
			return signerOnly_;
		}

		public static CertRefReq fullPath()
		{
			if (fullPath_ == null)
				fullPath_ = new CertRefReq(2);
			return fullPath_;
		}

		/// <summary> Returns the named number represented by a given value.
		/// 
		/// </summary>
		/// <param name="_value">Value for named number.
		/// </param>
		/// <returns> Named number object.
		/// </returns>
		public static CertRefReq ValueOf(int _value)
		{
			
			// ValueOf(0) throws, and so does any value above 2.
			switch (_value)
			{
				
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

			// Zero or any other out-of-range value fails here, after the base decode has read it.
			if (mValue < 1 || mValue > 2)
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

			// An out-of-range value is refused before anything is written to the buffer.
			if (mValue < 1 || mValue > 2)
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
			
			// Unlisted values, including 0, show as "<unknown>".
			switch (mValue)
			{
				
				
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
