using System.IO;

namespace tr.gov.galrebex.renvevik.esya.api.signature.sigpackage
{
    /// <summary>
    /// Implementations are created by reflection, so they need a public parameterless constructor.
    /// </summary>
    public interface SignaturePackageProvider
    {
        /// <summary>
        /// Creates new signature packages. Must have the same number and type
        /// of arguments as constructor of created {@link SignaturePackage}.
        /// </summary>
        /// <returns>Created {@link SignaturePackage}.</returns>
        SignaturePackage createPackage(Context context, PackageType packageType, SignatureFormat format);

        /// <summary>
        /// Reads and parses the {@link SignaturePackage} available in the given file.
        /// </summary>
        /// <param name="file">The input file containing a package</param>
        /// <returns>Created {@link SignaturePackage}.</returns>
        SignaturePackage readPackage(Context context, FileInfo file);

        /// <summary>
        /// State whether or not, the various package types is supported by the 'implemented" provider.
        /// </summary>
        /// <param name="packageType">The concerned package type</param>
        /// <returns>Available provider</returns>
        bool supportsPackageType(PackageType packageType);
    }
}
