/*
 * Holds claimed roles and writes them as xades:SignerRole/xades:ClaimedRoles, one
 * xades:ClaimedRole per entry in array order; each createElement call builds the element afresh in
 * the given document.
 */
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.xades
{
    /// <summary>
    /// XAdES SignerRole with claimed roles (written as xades:ClaimedRoles/xades:ClaimedRole).
    /// </summary>
    public class SignerRole
    {
        private readonly ClaimedRole[] mClaimedRoles;

        public SignerRole(Context aContext, ClaimedRole[] aClaimedRoles)
        {
            mClaimedRoles = aClaimedRoles;
        }

        internal XmlElement createElement(XmlDocument aDoc)
        {
            XmlElement e = XmlSignatureUtil.createXades(aDoc, "SignerRole");
            XmlElement roles = XmlSignatureUtil.createXades(aDoc, "ClaimedRoles");
            // An empty array still writes an empty ClaimedRoles element inside SignerRole.
            foreach (ClaimedRole role in mClaimedRoles)
            {
                XmlElement r = XmlSignatureUtil.createXades(aDoc, "ClaimedRole");
                r.InnerText = role.Role;
                roles.AppendChild(r);
            }
            e.AppendChild(roles);
            return e;
        }
    }
}
