/*
 * Builds esya-signature-config.xml from an embedded template, replacing its two placeholders with
 * the full paths of the policy file and MaliMuhurFile.
 */
namespace TalleZo.Requirements
{
    using System;
    using System.Text;

    class ConfigFile : Requirements
    {
        public override string FileName
        {
            get { return "esya-signature-config.xml"; }
        }

        public override byte[] GetContent()
        {
            var content = Properties.Resources.esya_signature_config;
            // Only paths are computed here, so the referenced files need not exist yet.
            content = content.Replace("{..policiyfile..}", new PolicyFile().FileFullName).Replace("{..maliMuhur..}",new MaliMuhurFile().FileFullName);

             return Encoding.UTF8.GetBytes(content);
        }
    }
}
