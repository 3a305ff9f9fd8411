using System.Collections.Generic;
using System.IO;

namespace tr.gov.galrebex.renvevik.esya.api.signature.sigpackage
{
    /// <summary>
    /// A container of data objects and signature containers, produced by a
    /// SignaturePackageProvider.
    /// </summary>
    public interface SignaturePackage
    {
        /// <param name="signable">the data object to be added</param>
        /// <param name="pathInZip">the path in the signature package with desired name</param>
        /// <returns>the data object added with proper path in container</returns>
        Signable addData(Signable signable, string pathInZip);

        /// <returns>all data objects inside the container</returns>
        List<Signable> getDatas();

        /// <returns>a new signature container setting its id issbased on package packageType</returns>
        SignatureContainer createContainer();

        /// <returns>all signature containers inside the package</returns>
        List<SignatureContainer> getContainers();

        /// <returns>the {@link PackageType}</returns>
        PackageType getPackageType();

        /// <returns>the signature format type</returns>
        SignatureFormat getSignatureFormat();

        /// <returns>
        /// validtes the packageType according to base standards
        /// </returns>
        PackageValidationResult verifyAll();

        /// <param name="stream">an output stream to write the newly constructed package to the stream </param>
        void write(Stream stream);

        /// <summary>
        /// writes the package with available data and containers without any signaturing processses.
        /// </summary>
        void write();
        
    }
}
