/*
 * Defines an exception for license errors, whose constructors pass any message and cause through
 * to the base Exception.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.common.license
{
    public class LicenseException : Exception
    {
        public LicenseException()
        { }

        public LicenseException(String aMessage)
            : base(aMessage)
        { }

        public LicenseException(String aMessage, Exception aCause)
            : base(aMessage, aCause)
        { }

        /// <summary>
        /// Reuses the cause's message as this exception's message, so a null cause throws
        /// NullReferenceException here.
        /// </summary>
        public LicenseException(Exception aCause)
            : base(aCause.Message, aCause)
        { }
    }
}
