/*
 * Holds a document path, PIN, time stamp, two flags and a method name as plain settable
 * properties, with no logic.
 */
using System.Web;

namespace KamuSMController.Classes
{
    public class ExternalCallParameters
    {
        public string DocumentPath { get; set; }

        public string Pin { get; set; }

        public string TimeStamp { get; set; }

        public bool Xlong { get; set; }

        public string MethodName { get; set; }

        public bool ReturnValue { get; set; }
    }
}
