/*
 * Writes the smartcard_config text resource as UTF-8 into smartcard-config.xml, which
 * RequiremenetsHandler then parses.
 */
namespace TalleZo.Requirements
{
    using System.Text;

    class SmartCardConfigFile : Requirements
    {
        public override string FileName
        {
            get { return "smartcard-config.xml"; }
        }

        public override byte[] GetContent()
        {
            var content = Properties.Resources.smartcard_config;
       
             return Encoding.UTF8.GetBytes(content);
        }
    }
}
