/*
 * Wraps a cause and reuses its message; a null cause throws NullReferenceException.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    public class SignatureRuntimeException : Exception
    {
        public SignatureRuntimeException(Exception aCause) : base(aCause.Message, aCause)
        { }
    }
}
