/*
 * Builds certval-policy.xml from its template by inserting the trusted-certificate folder and the
 * certificate store's full path.
 */
namespace TalleZo.Requirements
{
    using System;
    using System.Text;

    public class PolicyFile : Requirements
    {
        public override string FileName
        {
            get { return "certval-policy.xml"; }
        }

        public override byte[] GetContent()
        {
            var content = Properties.Resources.certval_policy;
            // Only FolderPath is read here; TrustedCertificadesFiles throws from FileName, so its
            // FileFullName must not be used.
            var trustedFiles = new TrustedCertificadesFiles();

            content = content.Replace("{..trustedCertificateFolder..}",trustedFiles.FolderPath).Replace("{..storePath..}",
                new CertificateStore().FileFullName);

            return Encoding.UTF8.GetBytes(content);
        }
    }
}
