using System;

namespace tr.gov.galrebex.renvevik.esya.api.cmssignature
{
    /// <summary>
    /// The bytes given are not a CMS SignedData (so there is nothing to add a signer to or to read).
    /// </summary>
    public class NotSignedDataException : Exception
    {
        public NotSignedDataException(string aMessage)
            : base(aMessage)
        { }

        public NotSignedDataException(string aMessage, Exception aCause)
            : base(aMessage, aCause)
        { }
    }
}
