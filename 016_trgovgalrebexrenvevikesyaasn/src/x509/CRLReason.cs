/*
 * Represents a CRL reason code as an enumerated value limited to 0–6 and 8–10, so 7 is outside the
 * accepted set. Each allowed value has a static factory that builds its instance on the first call
 * and returns that same instance afterwards. ValueOf maps an integer to the matching factory.
 * Decode and Encode check the stored value against the same set, after reading and before writing,
 * and throw Asn1InvalidEnumException for anything else. ToString gives the member name that Print
 * writes out.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
    public class CRLReason: Asn1Enumerated
    {
        /// <summary>
        /// These fields cache one instance per allowed value, and each stays null until its factory
        /// is first called.
        /// </summary>
        private static CRLReason _unspecified;
        private static CRLReason _keyCompromise;
        private static CRLReason _cACompromise;
        private static CRLReason _affiliationChanged;
        private static CRLReason _superseded;
        private static CRLReason _cessationOfOperation;
        private static CRLReason _certificateHold;
        private static CRLReason _removeFromCRL;
        private static CRLReason _privilegeWithdrawn;
        private static CRLReason _aACompromise;

        static CRLReason()
        {
            SetKey2(_ImplicitValues._rtkey);
        }

        /// <summary>
        /// Because the constructor is protected, code outside a subclass gets instances only from
        /// the factories and ValueOf, which use the accepted values.
        /// </summary>
        protected CRLReason(System.Int32 value_) : base(value_ ) { }

        public static CRLReason unspecified()
        {
            // The first call builds the instance and later calls return the stored reference, so
            // all callers share one object per value.
            if (_unspecified == null)
            {
                _unspecified = new CRLReason(0);
            }
            return _unspecified;
        }

        public static CRLReason keyCompromise()
        {
            if (_keyCompromise == null)
            {
                _keyCompromise = new CRLReason(1);
            }
            return _keyCompromise;
        }

        public static CRLReason cACompromise()
        {
            if (_cACompromise == null)
            {
                _cACompromise = new CRLReason(2);
            }
            return _cACompromise;
        }

        public static CRLReason affiliationChanged()
        {
            if (_affiliationChanged == null)
            {
                _affiliationChanged = new CRLReason(3);
            }
            return _affiliationChanged;
        }

        public static CRLReason superseded()
        {
            if (_superseded == null)
            {
                _superseded = new CRLReason(4);
            }
            return _superseded;
        }

        public static CRLReason cessationOfOperation()
        {
            if (_cessationOfOperation == null)
            {
                _cessationOfOperation = new CRLReason(5);
            }
            return _cessationOfOperation;
        }

        public static CRLReason certificateHold()
        {
            if (_certificateHold == null)
            {
                _certificateHold = new CRLReason(6);
            }
            return _certificateHold;
        }

        /// <summary>
        /// The value jumps from 6 to 8 here, and no member uses 7.
        /// </summary>
        public static CRLReason removeFromCRL()
        {
            if (_removeFromCRL == null)
            {
                _removeFromCRL = new CRLReason(8);
            }
            return _removeFromCRL;
        }

        public static CRLReason privilegeWithdrawn()
        {
            if (_privilegeWithdrawn == null)
            {
                _privilegeWithdrawn = new CRLReason(9);
            }
            return _privilegeWithdrawn;
        }

        public static CRLReason aACompromise()
        {
            if (_aACompromise == null)
            {
                _aACompromise = new CRLReason(10);
            }
            return _aACompromise;
        }

        /// <summary>
        /// ValueOf(8), for example, returns the shared removeFromCRL instance. An integer outside
        /// the set, such as 7 or -1, raises Asn1InvalidEnumException instead of returning null.
        /// </summary>
        public static CRLReason ValueOf(int _value)
        {
            switch(_value)
            {
                case 0:
                    return unspecified();

                case 1:
                    return keyCompromise();

                case 2:
                    return cACompromise();

                case 3:
                    return affiliationChanged();

                case 4:
                    return superseded();

                case 5:
                    return cessationOfOperation();

                case 6:
                    return certificateHold();

                case 8:
                    return removeFromCRL();

                case 9:
                    return privilegeWithdrawn();

                case 10:
                    return aACompromise();

                default:
                    throw(new Asn1InvalidEnumException(_value));
            }
        }

        public override void Decode(Asn1BerDecodeBuffer buffer, bool explicitTagging, int implicitLength)
        {
            // The base decoder reads the tag and integer into mValue. The check afterwards rejects
            // a well-formed encoding whose value is outside the set, such as 7.
            base.Decode(buffer, explicitTagging, implicitLength);
            if( (mValue != 0) &&
                (mValue != 1) &&
                (mValue != 2) &&
                (mValue != 3) &&
                (mValue != 4) &&
                (mValue != 5) &&
                (mValue != 6) &&
                (mValue != 8) &&
                (mValue != 9) &&
                (mValue != 10) )
            {
                throw(new Asn1InvalidEnumException(mValue));
            }
        }

        public override int Encode(Asn1BerEncodeBuffer buffer, bool explicitTagging)
        {
            // The check runs before base.Encode, so this method writes nothing for an out-of-range
            // value.
            if( (mValue != 0) &&
                (mValue != 1) &&
                (mValue != 2) &&
                (mValue != 3) &&
                (mValue != 4) &&
                (mValue != 5) &&
                (mValue != 6) &&
                (mValue != 8) &&
                (mValue != 9) &&
                (mValue != 10) )
            {
                throw(new Asn1InvalidEnumException(mValue));
            }
            return base.Encode(buffer, explicitTagging);
        }

        public override string ToString()
        {
            // A value outside the set returns "?UNKNOWN?" instead of throwing, so ToString never
            // throws on an unexpected value.
            switch(mValue)
            {
                case 0:
                    return "unspecified";

                case 1:
                    return "keyCompromise";

                case 2:
                    return "cACompromise";

                case 3:
                    return "affiliationChanged";

                case 4:
                    return "superseded";

                case 5:
                    return "cessationOfOperation";

                case 6:
                    return "certificateHold";

                case 8:
                    return "removeFromCRL";

                case 9:
                    return "privilegeWithdrawn";

                case 10:
                    return "aACompromise";

                default:
                    return "?UNKNOWN?";
            }
        }

        public override void Print(TextWriter _out, string _varName, int _level)
        {
            // Writes a single line of the form name = member name at the given indent level.
            Indent(_out, _level);
            _out.WriteLine(_varName + " = " + ToString());
        }

    } // end of class
    
} // end of namespace
