/*
 * Collects object identifier constants as int arrays of arcs. It also holds the key array that the
 * static constructors of the attrcert types shown here pass to Asn1Type.SetKey2. The five id_aca_
 * entries extend the id_aca arcs by one more arc: 1, 2, 3, 4 or 6.
 */
using Com.Objsys.Asn1.Runtime;
namespace tr.gov.galrebex.renvevik.esya.asn.attrcert
{
	/// <summary>
	/// readonly fixes only the array references; their elements can still be changed, which would
	/// alter every use of that constant.
	/// </summary>
	public class _attrcertValues {
		/* id-pe-ac-auditIdentity */
		public readonly static int[] id_pe_ac_auditIdentity = new int[]{1,3,6,1,5,5,7,1,4};
		/* id-pe-aaControls */
		public readonly static int[] id_pe_aaControls = new int[]{1,3,6,1,5,5,7,1,6};
		/* id-pe-ac-proxying */
		public readonly static int[] id_pe_ac_proxying = new int[]{1,3,6,1,5,5,7,1,10};
		/* id-ce-targetInformation */
		public readonly static int[] id_ce_targetInformation = new int[]{2,5,29,55};

		/* id-aca */
		public readonly static int[] id_aca = new int[]{1,3,6,1,5,5,7,10};
		/* id-aca-authenticationInfo */
		public readonly static int[] id_aca_authenticationInfo = new int[]{1,3,6,1,5,5,7,10,1};
		/* id-aca-accessIdentity */
		public readonly static int[] id_aca_accessIdentity = new int[]{1,3,6,1,5,5,7,10,2};
		/* id-aca-chargingIdentity */
		public readonly static int[] id_aca_chargingIdentity = new int[]{1,3,6,1,5,5,7,10,3};
		/* id-aca-group */
		public readonly static int[] id_aca_group = new int[]{1,3,6,1,5,5,7,10,4};
		/* id-aca-encAttrs */
		public readonly static int[] id_aca_encAttrs = new int[]{1,3,6,1,5,5,7,10,6};

		/* id-at-role */
		public readonly static int[] id_at_role = new int[]{2,5,4,72};
		/* id-at-clearance */
		public readonly static int[] id_at_clearance = new int[]{2,5,4,55};

		/* runtime key (placeholder) */
		public readonly static byte[] _rtkey = new byte[64];
	}
}
