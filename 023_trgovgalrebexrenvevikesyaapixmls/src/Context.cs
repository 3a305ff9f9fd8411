using System;
using System.IO;
using System.Xml;
using tr.gov.galrebex.renvevik.esya.api.xmlsignature.config;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Settings shared by the signatures of one job: the base against which relative document
    /// URIs are resolved, the config, and the XML document signatures are created in.
    /// </summary>
    public class Context
    {
        private readonly Uri mBaseUri;

        public Context()
        {
            ValidateTimeStamps = true;
        }

        /// <summary>
        /// A folder or file path (or a URI); relative references are resolved against it. The config
        /// is read from xmlsignature-config.xml in that folder (the file's folder) when it is there.
        /// </summary>
        public Context(string aBaseUri) : this()
        {
            Uri uri;
            if (Uri.TryCreate(aBaseUri, UriKind.Absolute, out uri) && !uri.IsFile)
                mBaseUri = uri;
            else if (!string.IsNullOrEmpty(aBaseUri))
                mBaseUri = new Uri(Path.GetFullPath(aBaseUri) + (Directory.Exists(aBaseUri) ? Path.DirectorySeparatorChar.ToString() : ""));
            string configFile = mBaseUri != null && mBaseUri.IsFile ? Path.Combine(Path.GetDirectoryName(mBaseUri.LocalPath), "xmlsignature-config.xml") : null;
            if (configFile != null && File.Exists(configFile))
                Config = new Config(configFile);
        }

        public Context(Uri aBaseUri) : this()
        {
            mBaseUri = aBaseUri;
        }

        public Config Config { get; set; }

        public XmlDocument Document { get; set; }

        public bool ValidateTimeStamps { get; set; }

        public bool ValidateCertificates { get; set; }

        /// <summary>
        /// Reads a detached or embedded document: an absolute path or URI as it stands, anything
        /// else relative to the base.
        /// </summary>
        internal byte[] readDocument(string aUri)
        {
            try
            {
                if (File.Exists(aUri))
                    return File.ReadAllBytes(aUri);
                Uri uri = mBaseUri != null ? new Uri(mBaseUri, aUri) : new Uri(aUri, UriKind.Absolute);
                if (uri.IsFile)
                    return File.ReadAllBytes(uri.LocalPath);
                using (System.Net.WebClient client = new System.Net.WebClient())
                    return client.DownloadData(uri);
            }
            catch (Exception e)
            {
                throw new XMLSignatureException("Belge okunamadı: " + aUri, e);
            }
        }
    }
}
