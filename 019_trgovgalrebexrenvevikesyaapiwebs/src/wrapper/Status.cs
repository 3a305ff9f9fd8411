/*
 * Pairs a status code with a status message in one mutable object and offers two shared preset
 * instances.
 */
using System;

namespace tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper
{
    public class Status
    {
        private String mStatusCode;
        private string mStatusMessage;

        /// <summary>
        /// Assigns through the properties, so both values are stored exactly as passed, null
        /// included.
        /// </summary>
        public Status(string aStatusCode, string aStatusMessage)
        {
            StatusCode = aStatusCode;
            StatusMessage = aStatusMessage;
        }
        public String StatusCode
        {
            get { return mStatusCode; }
            set { mStatusCode = value; }
        }

        public string StatusMessage
        {
            get { return mStatusMessage; }
            set { mStatusMessage = value; }
        }
        /// <summary>
        /// Readonly fixes only the reference; the setters can still change this single instance
        /// seen by every caller.
        /// </summary>
        public static readonly Status REQUEST_OK =
            new Status("", "");
        public static readonly Status REGISTRATION_OK =
            new Status("", "");
    }//Status
}//tr.gov.galrebex.renvevik.esya.api.webservice.mssclient.wrapper
