namespace tr.gov.galrebex.renvevik.esya.api.signature.sigpackage
{
    /// <summary>
    /// Ties one signature container to the name of the document it signs inside an ASiC package.
    /// </summary>
    public interface SignatureContainerEntry
    {
        /// <returns>
        /// targeted signed doc's name for the  corresponding signature
        /// </returns>
        string getASiCDocumentName();
    
        /// <returns>
        /// the corresponding container
        /// </returns>
        SignatureContainer getContainer();
    }
}
