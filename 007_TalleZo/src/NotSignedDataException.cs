/*
 * Rewraps the library exception of the same name as a local exception, keeping only its message.
 */
using System;

namespace TalleZo
{
    public class NotSignedDataException : Exception
    {
        public NotSignedDataException(tr.gov.galrebex.renvevik.esya.api.cmssignature.NotSignedDataException innerException) : base(innerException.Message) { }
    }
}
