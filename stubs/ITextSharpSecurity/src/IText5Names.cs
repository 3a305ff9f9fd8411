// Stands in for iText 5 static names that iTextSharp.LGPLv2.Core has under other names
// (C# 14 extension members, so the iText 5 spelling compiles against the port's classes).
namespace iTextSharp.text.pdf
{
    public static class IText5Names
    {
        extension(PdfName)
        {
            public static PdfName ADOBE_PPKLITE => PdfName.AdobePpklite;
            public static PdfName ADBE_PKCS7_DETACHED => PdfName.AdbePkcs7Detached;
            public static PdfName CONTENTS => PdfName.Contents;
            public static PdfName BYTERANGE => PdfName.Byterange;
        }

        extension(BaseColor)
        {
            public static BaseColor RED => BaseColor.Red;
        }

        extension(Image)
        {
            /// <summary>iText 5's form; the port reads the image the same way whatever the flag.</summary>
            public static Image GetInstance(byte[] imgb, bool recoverFromImageError) => Image.GetInstance(imgb);
        }
    }
}
