/*
 * Builds xmlsignature_config.xml from its template, inserting the full paths of the policy file
 * and MaliMuhurFile.
 */
namespace TalleZo.Requirements
{
    using System.Text;

    public class XmlSignatureConfigFile : Requirements
    {
        public override string FileName
        {
            get { return "xmlsignature_config.xml"; }
        }

        public override byte[] GetContent()
        {
            var content = Properties.Resources.xmlsignature_config;
            // These placeholder spellings must match this template exactly; they differ from the
            // ones ConfigFile replaces.
            content = content.Replace("{..policyFile..}",new PolicyFile().FileFullName).Replace("{..maliMuhur..}",new MaliMuhurFile().FileFullName);

             return Encoding.UTF8.GetBytes(content);
        }
    }
}
