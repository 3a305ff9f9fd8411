using System;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Thrown without a message of its own when a signature can't be read or made; the cause, if
    /// any, is the inner exception. 007 recognises it by its default message, which carries this
    /// full name.
    /// </summary>
    public class SignatureException : Exception
    {
        public SignatureException()
        { }

        public SignatureException(Exception aCause) : base(null, aCause)
        { }
    }
}
