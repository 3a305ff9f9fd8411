/*
 * Holds the 64-byte key array that the crlfinder types shown here pass to SetKey2 from their
 * static constructors.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.esya.crlfinder
{
	public class _crlfinderValues
	{
	    public _crlfinderValues() { }

        /// <summary>
        /// Each static constructor that uses this array reads it once; the public constructor holds
        /// no state, since this static field is the only data here.
        /// </summary>
        public static readonly byte[] _rtkey = {
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0,
            (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0, (byte)0
        };
	}
}
