using System;

namespace tr.gov.galrebex.renvevik.esya.api.common
{
    /// <summary>
    /// Unchecked failure of the API; 016's UtilTime wraps runtime encoding errors in it with the
    /// cause attached.
    /// </summary>
    public class ESYARuntimeException : Exception
    {
        public ESYARuntimeException(String aMessage, Exception aCause)
            : base(aMessage, aCause)
        { }
    }
}
