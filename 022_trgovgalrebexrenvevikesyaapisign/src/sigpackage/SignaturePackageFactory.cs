/*
 * Keeps a static list of package providers and sends create and read requests to them. The static
 * constructor loads one provider by reflection, using a type name that comes from a message
 * string. If loading fails, the failure is only logged and the list stays empty. In that case
 * createPackage and readPackage both throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using tr.gov.galrebex.renvevik.esya.api.common;
using tr.gov.galrebex.renvevik.esya.api.common.bundle;

namespace tr.gov.galrebex.renvevik.esya.api.signature.sigpackage
{
    public class SignaturePackageFactory
    {        
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        private static List<SignaturePackageProvider> providers;
        
        private static string defaultProviderName;

         static SignaturePackageFactory()
        {
            SignaturePackageFactory.providers = new List<SignaturePackageProvider>();
            SignaturePackageFactory.defaultProviderName = Messages.getString("signature.sigpackage.signaturepackagefactory.4");
            SignaturePackageFactory.registerProvider(SignaturePackageFactory.defaultProviderName);
        }

        public static SignaturePackage createPackage(Context context, PackageType packageType, SignatureFormat format)
        {
            // Providers are tried in the order they were registered. The first one whose
            // supportsPackageType returns true builds the package, and the rest are not asked.
            foreach (var provider in providers)
            {
                if (provider.supportsPackageType(packageType))
                    return provider.createPackage(context, packageType, format);
            }

            throw new NotSupportedException(Messages.getString("signature.sigpackage.signaturepackagefactory.0") + packageType.ToString());
        }

        public static SignaturePackage readPackage(Context context, FileInfo file)
        {
            // This loop asks providers nothing: it returns the result from whichever provider is
            // first in the list. The throw below runs only when no provider is registered.
            foreach (var current  in SignaturePackageFactory.providers)
                return current.readPackage(context, file);
            throw new NotSupportedException(Messages.getString("signature.sigpackage.signaturepackagefactory.0") + file);
        }

        private static void registerProvider(string b)
        {
            // Any exception, including the SignatureRuntimeException thrown by createProvider, is
            // caught here and logged. Registration therefore never stops the static constructor.
            try
            {
                SignaturePackageProvider provider = SignaturePackageFactory.createProvider(b);
                SignaturePackageFactory.providers.Add(provider);
                SignaturePackageFactory.logger.Info(Messages.getString("signature.sigpackage.signaturepackagefactory.1") + SignaturePackageFactory.defaultProviderName);
            }
            catch (Exception)
            {
                SignaturePackageFactory.logger.Info(Messages.getString("signature.sigpackage.signaturepackagefactory.2") + b);
            }
        }
        
        private static SignaturePackageProvider createProvider(string b)
        {
            try
            {
                // The assembly name comes from a message string and the type name is b. The type
                // needs a public parameterless constructor and must implement
                // SignaturePackageProvider, or the cast fails and the error is wrapped.
                return (SignaturePackageProvider) Activator.CreateInstance(Messages.getString("signature.sigpackage.signaturepackagefactory.3"), b).Unwrap();
            }
            catch (Exception ex)
            {
                throw new SignatureRuntimeException(ex);
            }
        }
    }
}
