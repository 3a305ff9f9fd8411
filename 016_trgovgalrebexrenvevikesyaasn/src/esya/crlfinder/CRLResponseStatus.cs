/*
 * Defines a four-valued ENUMERATED status, 0 to 3, with one lazily created shared instance per
 * value. ValueOf, Decode and Encode all reject any other integer with Asn1InvalidEnumException,
 * and ToString and Print turn the value into text.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.asn.esya.crlfinder
{
    public class CRLResponseStatus : Com.Objsys.Asn1.Runtime.Asn1Enumerated
    {
        /// <summary>
        /// Passes the crlfinder key array to the inherited SetKey2 once, before the type is first
        /// used.
        /// </summary>
        static CRLResponseStatus()
        {
            SetKey2(_crlfinderValues._rtkey);
        }
        /// <summary>
        /// Each accessor creates its instance on the first call and returns that same object
        /// afterwards.
        /// </summary>
        private static CRLResponseStatus _successful;
        public static CRLResponseStatus successful()
        { if (_successful == null) { _successful = new CRLResponseStatus(0); } return _successful;  }
        private static CRLResponseStatus _noResult;
        public static CRLResponseStatus noResult()
        { if (_noResult == null) { _noResult = new CRLResponseStatus(1); } return _noResult;  }
        private static CRLResponseStatus _malformedRequest;
        public static CRLResponseStatus malformedRequest()
        { if (_malformedRequest == null) { _malformedRequest = new CRLResponseStatus(2); } return _malformedRequest;  }
        private static CRLResponseStatus _internalError;
        public static CRLResponseStatus internalError()
        { if (_internalError == null) { _internalError = new CRLResponseStatus(3); }  return _internalError; }


        /// <summary>
        /// Maps a decoded integer to the shared instance, so ValueOf(2) returns the
        /// malformedRequest() object; 4 or -1 throws Asn1InvalidEnumException.
        /// </summary>
        public static CRLResponseStatus ValueOf(int _value)
        {
            switch (_value)
            {
                case 0: return successful();
                case 1: return noResult();
                case 2: return malformedRequest();
                case 3: return internalError();
            }
            throw new Com.Objsys.Asn1.Runtime.Asn1InvalidEnumException(_value);
        }

        /// <summary>
        /// Protected, so outside code obtains values through the accessors or ValueOf instead of
        /// creating new instances.
        /// </summary>
        protected CRLResponseStatus(int value_)
		    : base(value_)
        {

        }
        /// <summary>
        /// The base class reads the integer first; the switch then rejects anything outside 0 to 3,
        /// with mValue already set by then.
        /// </summary>
        public override void Decode(Com.Objsys.Asn1.Runtime.Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            base.Decode(buffer, explicitTagging, implicitLength);
            switch (mValue)
            {
                case 0: break;
                case 1: break;
                case 2: break;
                case 3: break;
                default: throw new Com.Objsys.Asn1.Runtime.Asn1InvalidEnumException(mValue);
            }
        }

        /// <summary>
        /// Validation comes before base.Encode, so an out-of-range value throws before any byte is
        /// written.
        /// </summary>
        public override int Encode(Com.Objsys.Asn1.Runtime.Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            switch (mValue)
            {
                case 0: break;
                case 1: break;
                case 2: break;
                case 3: break;
                default: throw new Com.Objsys.Asn1.Runtime.Asn1InvalidEnumException(mValue);
            }
            return base.Encode(buffer, explicitTagging);
        }
        /// <summary>
        /// Unknown values fall to the default text instead of throwing, unlike Encode and Decode.
        /// </summary>
        public override String ToString()
        {
            switch (mValue)
            {
                case 0: return ja.jd.dy();
                case 1: return ja.jd.eX();
                case 2: return ja.jd.dZ();
                case 3: return ja.jd.dz();
                default: return ja.jd.D();
            }
        }

        public int getValue() { return mValue; }

        public override void Print(System.IO.TextWriter _out, String _varName, int _level)
        {
            Indent(_out, _level); _out.WriteLine(_varName + ja.jd.aD() + ToString());
        }
    }
}
