/*
 * Wraps a BER ENUMERATED that allows only the values 0 and 1, which are exposed as the shared
 * instances notinitialized and initialized. ValueOf maps an integer to the matching shared
 * instance. Decode and Encode let the base class read or write the value and reject anything
 * outside 0..1. Decode checks after reading, and Encode checks before writing.
 */
using System;
using Com.Objsys.Asn1.Runtime;
using tr.gov.galrebex.renvevik.esya.asn.esya;
namespace tr.gov.galrebex.renvevik.esya.asn.esya{

	public class ESYACAStatus_initializationStatus: Asn1Enumerated {
	    static ESYACAStatus_initializationStatus  notinitialized__ = null;
	    static ESYACAStatus_initializationStatus  initialized__    = null;
	    static ESYACAStatus_initializationStatus ()
        {
            Asn1Type.SetKey2(_esyaValues._rtkey);
        }
	
	    protected ESYACAStatus_initializationStatus(int value_) : base (value_) {}
	
	    /// <summary>
	    /// The instance is created on the first call and reused afterwards, so repeated calls and
	    /// ValueOf(0) all return the same object.
	    /// </summary>
	    public static ESYACAStatus_initializationStatus notinitialized() {
	        if (notinitialized__ == null) {
	            notinitialized__ = new ESYACAStatus_initializationStatus(0);
	        }
	        return notinitialized__;
	    }
	
	    public static ESYACAStatus_initializationStatus initialized() {
	        if (initialized__ == null) {
	            initialized__ = new ESYACAStatus_initializationStatus(1);
	        }
	        return initialized__;
	    }
	
	    public static ESYACAStatus_initializationStatus ValueOf(int _value) {
	      switch (_value) {
	      case 0: return notinitialized ();
	      case 1: return initialized ();
	      default: throw new Asn1InvalidEnumException (_value);
	      }
	    }
	
	    public override void Decode
	    (Asn1BerDecodeBuffer buffer, Boolean explicitTagging, int implicitLength)
	      
	    {
	      base.Decode (buffer, explicitTagging, implicitLength);
	      // The base call has already consumed the bytes, so a value such as 2 is rejected only
	      // after it has been read from the buffer.
	      switch (mValue) {
	      case 0: case 1: break;
	      default: throw new Asn1InvalidEnumException (mValue);
	      }
	    }
	
	    public override int Encode (Asn1BerEncodeBuffer buffer, bool explicitTagging)
	      
	    {
	      // The check runs before base.Encode, so an out-of-range value throws before anything is
	      // written to the buffer.
	      switch (mValue) {
	      case 0: case 1: break;
	      default: throw new Asn1InvalidEnumException (mValue);
	      }
	      return base.Encode (buffer, explicitTagging);
	    }
	
	    public override String ToString ()
	    {
	      switch (mValue) {
	        case 0:
	            return "notinitialized";
	        case 1:
	            return "initialized";
	        default: break;
	      }
	      // Any value other than 0 or 1 prints as an empty string.
	      return "";
	    }

      public override void Print(System.IO.TextWriter _out, string _varName, int _level)
      {
         Indent(_out, _level);
         _out.WriteLine(_varName + " = " + ToString ());
      }
	};
}
