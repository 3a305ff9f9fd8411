/*
 * Supplies the embedded SertifikaDeposu resource bytes unchanged, written as SertifikaDeposu.svt
 * in the shared folder.
 */
namespace TalleZo.Requirements
{
    public class CertificateStore : Requirements
    {
        public override string FileName
        {
            get { return "SertifikaDeposu.svt"; }
        }

        public override byte[] GetContent()
        {
            return Properties.Resources.SertifikaDeposu;
        }
    }
}
