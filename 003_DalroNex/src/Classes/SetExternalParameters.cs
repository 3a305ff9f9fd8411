/*
 * Carries three settable values, a method name, a result flag and error text, each starting at
 * null or false and keeping it until a caller assigns a new value.
 */
namespace DalroNex.Classes
{
    public class SetExternalParameters
    {
        private string _error = null;
        private bool _result = false;
        private string _externalMethod = null;

        public string ExternalMethod
        {
            get { return _externalMethod; }
            set { _externalMethod = value; }
        }

        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }
    }
}
