/*
 * Holds a subject name string, stored as given, that X509Data.add writes as the text of a
 * ds:X509SubjectName element.
 */
namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature.model.keyinfo.x509
{
    public class X509SubjectName
    {
        private readonly string mName;

        public X509SubjectName(Context aContext, string aSubjectName)
        {
            mName = aSubjectName;
        }

        internal string Name
        {
            get { return mName; }
        }
    }
}
