using System;
using System.IO;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;
using tr.gov.galrebex.renvevik.esya.api.common.util;

namespace tr.gov.galrebex.renvevik.esya.api.cades.example.testconstants
{
    /// <summary>
    /// Settings of the CAdES samples, from the application's appSettings:
    /// "TestConstants.PolicyFile" (the certificate validation policy file, default
    /// certval-policy.xml next to the program) and "TestConstants.CheckQCStatement" (true when only
    /// qualified certificates are to be used, default false).
    /// </summary>
    public static class TestConstants
    {
        public static ValidationPolicy getPolicy()
        {
            string file = AppSettings.get("TestConstants.PolicyFile") ?? "certval-policy.xml";
            return PolicyReader.readValidationPolicy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
        }

        public static bool getCheckQCStatement()
        {
            string value = AppSettings.get("TestConstants.CheckQCStatement");
            return value != null && bool.Parse(value);
        }
    }
}
