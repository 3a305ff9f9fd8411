using System;

namespace tr.gov.galrebex.renvevik.esya.api.common
{
    /// <summary>
    /// Checked failure of the API; callers wrap lower-level errors in it with the cause attached.
    /// </summary>
    public class ESYAException : Exception
    {
        public ESYAException(String aMessage)
            : base(aMessage)
        { }

        public ESYAException(String aMessage, Exception aCause)
            : base(aMessage, aCause)
        { }
    }
}
