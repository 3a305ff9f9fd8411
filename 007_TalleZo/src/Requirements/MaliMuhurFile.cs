/*
 * Writes the certval_policy_malimuhur text resource as UTF-8 into certval-policy-malimuhur.xml;
 * ConfigFile and XmlSignatureConfigFile embed its full path.
 */
namespace TalleZo.Requirements
{
    using System.Text;

    public class MaliMuhurFile : Requirements
    {
        public override string FileName
        {
            get { return "certval-policy-malimuhur.xml"; }
        }

        public override byte[] GetContent()
        {
            return Encoding.UTF8.GetBytes(Properties.Resources.certval_policy_malimuhur);
        }
    }
}
