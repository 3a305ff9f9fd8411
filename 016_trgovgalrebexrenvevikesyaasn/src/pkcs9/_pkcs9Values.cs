/*
 * Collects constants of the PKCS #9 module: upper bounds for string attributes, object identifiers
 * written as arrays of arcs, and a 64-byte key array. The identifiers are built by prefix: nearly
 * all sit under the PKCS #9 arc 1.2.840.113549.1.9 and extend it by one or two arcs, for example
 * pkcs_9_oc_pkcsEntity is pkcs_9 followed by 24 and 1. The personal data attributes instead extend
 * ietf_at, 1.3.6.1.5.5.7.9. Arrays in this form fit the int[] constructors of Asn1ObjectIdentifier
 * used by QCStatement and SemanticsInformation.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.pkcs9
{
	public class _pkcs9Values
	{
		/// <summary>
		/// Every other ub_ field copies this value, 255, at type initialisation; static
		/// initialisers run in textual order, so this field must stay above them or they would read
		/// 0.
		/// </summary>
		public static readonly long pkcs_9_ub_pkcs9String = 255L;

		public static readonly long pkcs_9_ub_emailAddress = pkcs_9_ub_pkcs9String;

		public static readonly long pkcs_9_ub_unstructuredName = pkcs_9_ub_pkcs9String;

		public static readonly long pkcs_9_ub_unstructuredAddress = pkcs_9_ub_pkcs9String;

		public static readonly long pkcs_9_ub_challengePassword = pkcs_9_ub_pkcs9String;

		public static readonly long pkcs_9_ub_friendlyName = pkcs_9_ub_pkcs9String;

		public static readonly long pkcs_9_ub_signingDescription = pkcs_9_ub_pkcs9String;

		public static readonly long pkcs_9_ub_match = pkcs_9_ub_pkcs9String;

		/// <summary>
		/// Root arc; mo, oc, at, sx and mr below each append one arc (0, 24, 25, 26, 27). readonly
		/// fixes only the array reference, so writing into an element would change every identifier
		/// later built from it.
		/// </summary>
		public static readonly int[] pkcs_9 = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9
		};

		public static readonly int[] pkcs_9_mo = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			0
		};

		public static readonly int[] pkcs_9_oc = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			24
		};

		public static readonly int[] pkcs_9_at = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			25
		};

		public static readonly int[] pkcs_9_sx = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			26
		};

		public static readonly int[] pkcs_9_mr = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			27
		};

		/// <summary>
		/// Object classes extend pkcs_9_oc (…24) by one arc: 1 here, 2 for naturalPerson.
		/// </summary>
		public static readonly int[] pkcs_9_oc_pkcsEntity = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			24, 
			1
		};

		public static readonly int[] pkcs_9_oc_naturalPerson = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			24, 
			2
		};

		/// <summary>
		/// Attributes from emailAddress (1) to localKeyId (21) hang directly off pkcs_9, not off
		/// pkcs_9_at; only pkcs15Token through pkcs7PDU extend pkcs_9_at, with arcs 1 to 5.
		/// </summary>
		public static readonly int[] pkcs_9_at_emailAddress = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			1
		};

		public static readonly int[] pkcs_9_at_unstructuredName = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			2
		};

		public static readonly int[] pkcs_9_at_contentType = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			3
		};

		public static readonly int[] pkcs_9_at_messageDigest = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			4
		};

		public static readonly int[] pkcs_9_at_signingTime = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			5
		};

		public static readonly int[] pkcs_9_at_counterSignature = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			6
		};

		public static readonly int[] pkcs_9_at_challengePassword = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			7
		};

		public static readonly int[] pkcs_9_at_unstructuredAddress = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			8
		};

		public static readonly int[] pkcs_9_at_extendedCertificateAttributes = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			9
		};

		public static readonly int[] pkcs_9_at_signingDescription = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			13
		};

		public static readonly int[] pkcs_9_at_extensionRequest = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			14
		};

		public static readonly int[] pkcs_9_at_smimeCapabilities = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			15
		};

		public static readonly int[] pkcs_9_at_friendlyName = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			20
		};

		public static readonly int[] pkcs_9_at_localKeyId = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			21
		};

		/// <summary>
		/// Unlike its neighbours this identifier lies outside 1.2.840.113549.1.9, starting at
		/// 2.16.840.1.
		/// </summary>
		public static readonly int[] pkcs_9_at_userPKCS12 = new int[]
		{
			2, 
			16, 
			840, 
			1, 
			113730, 
			3, 
			1, 
			216
		};

		public static readonly int[] pkcs_9_at_pkcs15Token = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			25, 
			1
		};

		public static readonly int[] pkcs_9_at_encryptedPrivateKeyInfo = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			25, 
			2
		};

		public static readonly int[] pkcs_9_at_randomNonce = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			25, 
			3
		};

		public static readonly int[] pkcs_9_at_sequenceNumber = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			25, 
			4
		};

		public static readonly int[] pkcs_9_at_pkcs7PDU = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			25, 
			5
		};

		/// <summary>
		/// Parent of dateOfBirth through countryOfResidence, which append arcs 1 to 5.
		/// </summary>
		public static readonly int[] ietf_at = new int[]
		{
			1, 
			3, 
			6, 
			1, 
			5, 
			5, 
			7, 
			9
		};

		public static readonly int[] pkcs_9_at_dateOfBirth = new int[]
		{
			1, 
			3, 
			6, 
			1, 
			5, 
			5, 
			7, 
			9, 
			1
		};

		public static readonly int[] pkcs_9_at_placeOfBirth = new int[]
		{
			1, 
			3, 
			6, 
			1, 
			5, 
			5, 
			7, 
			9, 
			2
		};

		public static readonly int[] pkcs_9_at_gender = new int[]
		{
			1, 
			3, 
			6, 
			1, 
			5, 
			5, 
			7, 
			9, 
			3
		};

		public static readonly int[] pkcs_9_at_countryOfCitizenship = new int[]
		{
			1, 
			3, 
			6, 
			1, 
			5, 
			5, 
			7, 
			9, 
			4
		};

		public static readonly int[] pkcs_9_at_countryOfResidence = new int[]
		{
			1, 
			3, 
			6, 
			1, 
			5, 
			5, 
			7, 
			9, 
			5
		};

		/// <summary>
		/// Syntax and matching-rule identifiers extend pkcs_9_sx (…26) and pkcs_9_mr (…27) by arcs
		/// 1 and 2.
		/// </summary>
		public static readonly int[] pkcs_9_sx_pkcs9String = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			26, 
			1
		};

		public static readonly int[] pkcs_9_sx_signingTime = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			26, 
			2
		};

		public static readonly int[] pkcs_9_mr_caseIgnoreMatch = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			27, 
			1
		};

		public static readonly int[] pkcs_9_mr_signingTimeMatch = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			27, 
			2
		};

		/// <summary>
		/// smime, certTypes and crlTypes sit directly under pkcs_9 with arcs 16, 22 and 23.
		/// </summary>
		public static readonly int[] smime = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			16
		};

		public static readonly int[] certTypes = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			22
		};

		public static readonly int[] crlTypes = new int[]
		{
			1, 
			2, 
			840, 
			113549, 
			1, 
			9, 
			23
		};

        public static readonly byte[] _rtkey = new byte[64];
	}
}
