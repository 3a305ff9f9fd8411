namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model
{
    /// <summary>
    /// One reference transform, by algorithm URI (TransformType.ENVELOPED or a canonicalisation
    /// URI).
    /// </summary>
    public class Transform
    {
        private readonly string mAlgorithm;

        public Transform(Context aContext, string aAlgorithmUrl)
        {
            mAlgorithm = aAlgorithmUrl;
        }

        internal string Algorithm
        {
            get { return mAlgorithm; }
        }
    }
}
