/*
 * Holds six values as a plain mutable record whose properties read and write their backing fields
 * directly, with no validation or conversion. Nothing here assigns them, so each keeps its default
 * until a caller sets it.
 */
namespace DalroNex.Classes
{
    public class ServiceReturnParameters
    {
        /// <summary>
        /// The four string fields start as null, so readers must expect null for any property never
        /// assigned.
        /// </summary>
        private string _documentPath = null;
        private string _pin = null;
        private string _timeStamp = null;
        private bool _xlong = false;
        private string _methodName = null;
        private bool _returnValue = false;

        public string DocumentPath
        {
            get { return _documentPath; }
            set { _documentPath = value; }
        }

        public string Pin
        {
            get { return _pin; }
            set { _pin = value; }
        }

        public string TimeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        public bool Xlong
        {
            get { return _xlong; }
            set { _xlong = value; }
        }

        public string MethodName
        {
            get { return _methodName; }
            set { _methodName = value; }
        }

        public bool ReturnValue
        {
            get { return _returnValue; }
            set { _returnValue = value; }
        }
    }
}
