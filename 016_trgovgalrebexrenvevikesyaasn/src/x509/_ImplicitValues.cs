/*
 * Object identifiers held as int arrays, one int for each arc from the root, used as constants
 * elsewhere. Several form families that share a prefix and differ in the final arcs. Each field is
 * readonly only as a reference, so every reader shares the same array and a write to an element
 * would be visible to all of them.
 */
using Com.Objsys.Asn1.Runtime;

namespace tr.gov.galrebex.renvevik.esya.asn.x509
{
	/// <summary>
	/// Class for ASN.1 Module  <I>_ImplicitValues</I>.
	/// <P>ASN.1 Module Definition:
	/// <PRE>
	/// _ImplicitValues { }
	/// </PRE>
	/// </summary>

	public class _ImplicitValues
	{
		static public readonly int[] id_ce_subjectAltName = {2,5,29,17};
		/// <summary>
		/// Every id_ce_ field appends one arc to this prefix; for example, subjectAltName is 2,5,29
		/// followed by 17.
		/// </summary>
		static public readonly int[] id_ce = {2,5,29};
		static public readonly int[] id_ce_authorityKeyIdentifier = {2,5,29,35};
		static public readonly int[] id_ce_subjectKeyIdentifier = {2,5,29,14};
		static public readonly int[] id_ce_keyUsage = {2,5,29,15};
		static public readonly int[] id_ce_certificatePolicies = {2,5,29,32};
		/// <summary>
		/// Equals id_ce_certificatePolicies with one more arc, 0.
		/// </summary>
		static public readonly int[] anyPolicy = {2,5,29,32,0};
		static public readonly int[] id_ce_policyMappings = {2,5,29,33};
		static public readonly int[] id_ce_basicConstraints = {2,5,29,19};
		static public readonly int[] id_ce_extKeyUsage = {2,5,29,37};
		/// <summary>
		/// Equals id_ce_extKeyUsage with one more arc, 0.
		/// </summary>
		static public readonly int[] anyExtendedKeyUsage = {2,5,29,37,0};
		/// <summary>
		/// The id_kp_ values share the prefix 1,3,6,1,5,5,7,3 and differ only in the last arc, from
		/// 1 through 10.
		/// </summary>
		static public readonly int[] id_kp_serverAuth = {1,3,6,1,5,5,7,3,1};
		static public readonly int[] id_kp_clientAuth = {1,3,6,1,5,5,7,3,2};
		static public readonly int[] id_kp_codeSigning = {1,3,6,1,5,5,7,3,3};
		static public readonly int[] id_kp_emailProtection = {1,3,6,1,5,5,7,3,4};
		static public readonly int[] id_kp_ipsecEndSystem = {1,3,6,1,5,5,7,3,5};
		static public readonly int[] id_kp_ipsecTunnel = {1,3,6,1,5,5,7,3,6};
		static public readonly int[] id_kp_ipsecUser = {1,3,6,1,5,5,7,3,7};
		static public readonly int[] id_kp_timeStamping = {1,3,6,1,5,5,7,3,8};
		static public readonly int[] id_kp_OCSPSigning = {1,3,6,1,5,5,7,3,9};
		static public readonly int[] id_kp_dvcs = {1,3,6,1,5,5,7,3,10};
		static public readonly int[] id_ce_cRLDistributionPoints = {2,5,29,31};
		/// <summary>
		/// Both id_pe_ values share the prefix 1,3,6,1,5,5,7,1 and end in 1 and 11 respectively.
		/// </summary>
		static public readonly int[] id_pe_authorityInfoAccess = {1,3,6,1,5,5,7,1,1};
		static public readonly int[] id_pe_subjectInfoAccess = {1,3,6,1,5,5,7,1,11};
		static public readonly int[] id_ce_cRLNumber = {2,5,29,20};
		static public readonly int[] id_ce_cRLReasons = {2,5,29,21};
		static public readonly int[] id_ce_subjectDirectoryAttributes = {2,5,29,9};
		static public readonly int[] id_at_role = {2,5,4,72};
		static public readonly int[] id_win_certTemplate = {1,3,6,1,4,1,311,20,2};
		/// <summary>
		/// id_ms_smartCardLogon and id_win_upn each extend id_win_certTemplate by one arc, 2 and 3
		/// respectively.
		/// </summary>
		static public readonly int[] id_ms_smartCardLogon = {1,3,6,1,4,1,311,20,2,2};
		static public readonly int[] id_win_upn = {1,3,6,1,4,1,311,20,2,3};
		static public readonly int[] id_win_otherNameforDC = {1,3,6,1,4,1,311,25,1};
		static public readonly int[] id_pkinit_san = {1,3,6,1,5,2,2};
		static public readonly int[] id_ce_nameConstraints = {2,5,29,30};
		static public readonly int[] id_ce_policyConstraints = {2,5,29,36};
		static public readonly int[] id_ce_inhibitAnyPolicy = {2,5,29,54};
		static public readonly int[] id_ce_freshestCRL = {2,5,29,46};
		static public readonly int[] id_ce_deltaCRLIndicator = {2,5,29,27};
		static public readonly int[] id_ce_issuingDistributionPoint = {2,5,29,28};
		static public readonly int[] id_ce_issuerAltName = {2,5,29,18};
		static public readonly int[] id_ce_holdInstructionCode = {2,5,29,23};
		static public readonly int[] holdInstruction = {1,2,840,10040,2};
		/// <summary>
		/// The three id_holdinstruction_ values append 1, 2 and 3 to holdInstruction.
		/// </summary>
		static public readonly int[] id_holdinstruction_none = {1,2,840,10040,2,1};
		static public readonly int[] id_holdinstruction_callissuer = {1,2,840,10040,2,2};
		static public readonly int[] id_holdinstruction_reject = {1,2,840,10040,2,3};
		static public readonly int[] id_ce_invalidityDate = {2,5,29,24};
		static public readonly int[] id_ce_certificateIssuer = {2,5,29,29};
		// Placeholder for the ASN.1 runtime licence key.
		static public readonly byte[] _rtkey = {
			(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,(byte)0x00,
		};

	}
}
