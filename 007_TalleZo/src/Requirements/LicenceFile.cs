/*
 * Supplies the embedded lisans resource bytes unchanged, written as lisans.xml by the base class.
 */
namespace TalleZo.Requirements
{
    public class LicenceFile : Requirements
    {
        public override string FileName
        {
            get { return "lisans.xml"; }
        }

        public override byte[] GetContent()
        {
            return Properties.Resources.lisans;
        }
    }
}
