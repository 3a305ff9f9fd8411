/*
 * Carries XML signature errors as an ESYAException, built from a message alone or from a message
 * plus the exception that caused it.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.common;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    public class XMLSignatureException : ESYAException
    {
        public XMLSignatureException(string aMessage)
            : base(aMessage)
        { }

        public XMLSignatureException(string aMessage, Exception aCause)
            : base(aMessage, aCause)
        { }
    }
}
