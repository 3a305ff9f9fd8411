using System;
using tr.gov.galrebex.renvevik.esya.api.signature.config;

namespace tr.gov.galrebex.renvevik.esya.api.signature
{
    /// <summary>
    /// Settings of one job: the base folder, the config and, for detached signatures, the data
    /// that was signed.
    /// </summary>
    public class Context
    {
        private readonly Uri mBaseUri;
        private Config mConfig;
        private Signable mData;

        public Context()
        { }

        public Context(Uri aBaseUri)
        {
            mBaseUri = aBaseUri;
        }

        public void setConfig(Config aConfig)
        {
            mConfig = aConfig;
        }

        public Config getConfig()
        {
            return mConfig;
        }

        /// <summary>The signed data of a detached signature; a CAdES signature made in this context signs it.</summary>
        public void setData(Signable aData)
        {
            mData = aData;
        }

        internal Signable getData()
        {
            return mData;
        }

        internal Uri getBaseURI()
        {
            return mBaseUri;
        }
    }
}
