/*
 * Defines the OCSP response status as an ASN.1 ENUMERATED type that accepts only the values 0, 1,
 * 2, 3, 5 and 6. Each value has a shared instance that its named factory method creates lazily,
 * and ValueOf maps an integer to those same instances. Decode and Encode wrap the base enumerated
 * coding with a check that rejects any other value. ToString and Print render the value by name.
 */
using System;
using tr.gov.galrebex.renvevik.esya.asn.ocsp;
using Com.Objsys.Asn1.Runtime;
using System.IO;
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp
{

	public class OCSPResponseStatus : Asn1Enumerated
	{
		static OCSPResponseStatus()
		{
			Asn1Enumerated.SetKey2(_ocspValues._rtkey);
		}

		/// <summary>
		/// Protected, so outside code obtains instances through the factory methods or ValueOf.
		/// Subclasses can still pass any integer, which Encode then checks.
		/// </summary>
		protected OCSPResponseStatus(int value_) : base(value_)
		{
		}

		/// <summary>
		/// Each cache stays null until its factory method first runs. After that, the factory
		/// returns the same object on every call.
		/// </summary>
		private static OCSPResponseStatus _successful = null;
		private static OCSPResponseStatus _malformedRequest = null;
		private static OCSPResponseStatus _internalError = null;
		private static OCSPResponseStatus _tryLater = null;
		private static OCSPResponseStatus _sigRequired = null;
		private static OCSPResponseStatus _unauthorized = null;

		public static OCSPResponseStatus successful()
		{
			if (_successful == null)
				_successful = new OCSPResponseStatus(0);

			return _successful;
		}

		public static OCSPResponseStatus malformedRequest()
		{
			if (_malformedRequest == null)
				_malformedRequest = new OCSPResponseStatus(1);

			return _malformedRequest;
		}

		public static OCSPResponseStatus internalError()
		{
			if (_internalError == null)
				_internalError = new OCSPResponseStatus(2);

			return _internalError;
		}

		public static OCSPResponseStatus tryLater()
		{
			if (_tryLater == null)
				_tryLater = new OCSPResponseStatus(3);

			return _tryLater;
		}

		public static OCSPResponseStatus sigRequired()
		{
			if (_sigRequired == null)
				_sigRequired = new OCSPResponseStatus(5);

			return _sigRequired;
		}

		public static OCSPResponseStatus unauthorized()
		{
			if (_unauthorized == null)
				_unauthorized = new OCSPResponseStatus(6);

			return _unauthorized;
		}

		/// <summary>
		/// Decoding uses this to turn a raw integer into a shared instance. Example: ValueOf(5)
		/// returns sigRequired(), while 4 or 7 throw Asn1InvalidEnumException.
		/// </summary>
		public static OCSPResponseStatus ValueOf(int _value)
		{
			switch (_value)
			{
			case 0:
				return successful();
			case 1:
				return malformedRequest();
			case 2:
				return internalError();
			case 3:
				return tryLater();
			case 5:
				return sigRequired();
			case 6:
				return unauthorized();
			default:
				throw new Asn1InvalidEnumException(_value);
			}
		}

		/// <seealso cref="Asn1Type.Decode(Asn1BerDecodeBuffer,bool,int)"/>
		public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
		{
			// The base class reads the integer into mValue. The check that follows makes a decode
			// that reads, say, 4 fail instead of returning an undefined status.
			base.Decode(buffer, explicitTagging, implicitLength);

			if (mValue != 0 &&
				mValue != 1 &&
				mValue != 2 &&
				mValue != 3 &&
				mValue != 5 &&
				mValue != 6)
				throw new Asn1InvalidEnumException(mValue);

		} // end of method OCSPResponseStatus.Decode(Asn1BerDecodeBuffer,bool,int)

		/// <seealso cref="Asn1Type.Encode(Asn1BerEncodeBuffer,bool)"/>
		public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
		{
			// Checked before anything is written, so an out-of-range value never reaches the
			// buffer.
			if (mValue != 0 &&
				mValue != 1 &&
				mValue != 2 &&
				mValue != 3 &&
				mValue != 5 &&
				mValue != 6)
				throw new Asn1InvalidEnumException(mValue);

			return base.Encode(buffer, explicitTagging);
		} // end of method OCSPResponseStatus.Encode(Asn1BerEncodeBuffer,bool)

		/// <seealso cref="Asn1Type.ToString"/>
		public override System.String ToString()
		{
			// Values outside the set render as "undefined" instead of throwing, so Print still
			// works on an unchecked value.
			switch (mValue)
			{
				case 0:
					return "successful";
				case 1:
					return "malformedRequest";
				case 2:
					return "internalError";
				case 3:
					return "tryLater";
				case 5:
					return "sigRequired";
				case 6:
					return "unauthorized";
				default:
					return "undefined";
			}
		}

		/// <seealso cref="Asn1Type.Print(TextWriter,string,int)"/>
		public override void Print(System.IO.TextWriter _out, System.String _varName, int _level)
		{
			Indent(_out, _level);
			_out.WriteLine(_varName + " ::= " + ToString());
		} // end of method OCSPResponseStatus.Print(TextWriter,string,int)

	} // end of class OCSPResponseStatus
}
