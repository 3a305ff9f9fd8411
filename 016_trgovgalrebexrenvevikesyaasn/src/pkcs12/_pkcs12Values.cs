/*
 * Holds the object identifier arcs used by the PKCS#12 types as int arrays, suitable for
 * Asn1ObjectIdentifier constructors such as the one SecretBag accepts. Each identifier extends a
 * shorter one, from the rsadsi arc through PKCS and PKCS#12 down to PBE algorithm, bag type and
 * certificate type identifiers. It also holds the key array that the static constructors in this
 * namespace pass to SetKey2.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.pkcs12
{
	public class _pkcs12Values
	{
		public static readonly int[] rsadsi = {1, 2, 840, 113549};
		/// <summary>
		/// readonly fixes only the array references; element values can still be changed, and any
		/// change is seen by every user of these shared arrays.
		/// </summary>
		public static readonly int[] pkcs = {1, 2, 840, 113549, 1};
		public static readonly int[] pkcs_12 = {1, 2, 840, 113549, 1, 12};
		public static readonly int[] pkcs_12PbeIds = {1, 2, 840, 113549, 1, 12, 1};
		public static readonly int[] pbeWithSHAAnd128BitRC4 = {1, 2, 840, 113549, 1, 12, 1, 1};
		public static readonly int[] pbeWithSHAAnd40BitRC4 = {1, 2, 840, 113549, 1, 12, 1, 2};
		public static readonly int[] pbeWithSHAAnd3_KeyTripleDES_CBC = {1, 2, 840, 113549, 1, 12, 1, 3};
		public static readonly int[] pbeWithSHAAnd2_KeyTripleDES_CBC = {1, 2, 840, 113549, 1, 12, 1, 4};
		public static readonly int[] pbeWithSHAAnd128BitRC2_CBC = {1, 2, 840, 113549, 1, 12, 1, 5};
		public static readonly int[] pbewithSHAAnd40BitRC2_CBC = {1, 2, 840, 113549, 1, 12, 1, 6};
		public static readonly int[] bagtypes = {1, 2, 840, 113549, 1, 12, 10, 1};
		/// <summary>
		/// Unlike the bag types, the certificate types come from the 1.2.840.113549.1.9 branch, not
		/// from pkcs_12.
		/// </summary>
		public static readonly int[] certTypes = {1, 2, 840, 113549, 1, 9, 22};
		public static readonly int[] bagtypes_KeyBag = {1, 2, 840, 113549, 1, 12, 10, 1, 1};
		public static readonly int[] bagtypes_ShroudedKeyBag = {1, 2, 840, 113549, 1, 12, 10, 1, 2};
		public static readonly int[] bagtypes_CertBag = {1, 2, 840, 113549, 1, 12, 10, 1, 3};
		public static readonly int[] bagtypes_CRLBag = {1, 2, 840, 113549, 1, 12, 10, 1, 4};
		public static readonly int[] bagtypes_SecretBag = {1, 2, 840, 113549, 1, 12, 10, 1, 5};
		public static readonly int[] bagtypes_SafeContentsBag = {1, 2, 840, 113549, 1, 12, 10, 1, 6};
		public static readonly int[] certTypes_x509Certificate = {1, 2, 840, 113549, 1, 9, 22, 1};
		public static readonly int[] certTypes_sdsiCertificate = {1, 2, 840, 113549, 1, 9, 22, 2};
		/// <summary>
		/// Passed to SetKey2 by the static constructors of PKCS12PbeParams, SafeContents, SecretBag
		/// and the other pkcs12 types here.
		/// </summary>
		public static readonly byte[] _rtkey = new byte[64];
	}
}
