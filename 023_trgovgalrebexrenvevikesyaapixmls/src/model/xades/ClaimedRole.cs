/*
 * Holds one role string that SignerRole writes as a xades:ClaimedRole element and that
 * SignedSignatureProperties reads back from one.
 */
namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades
{
    public class ClaimedRole
    {
        private readonly string mRole;

        public ClaimedRole(Context aContext, string aRole)
        {
            mRole = aRole;
        }

        internal string Role
        {
            get { return mRole; }
        }
    }
}
