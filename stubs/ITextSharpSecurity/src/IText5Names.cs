// Stands in for iText 5 static names that iTextSharp.LGPLv2.Core has under other names
// (C# 14 extension members, so the iText 5 spelling compiles against the port's classes), and for
// iText 5's Font.FontFamily and PdfSignatureAppearance.RenderingMode/SignatureRenderingMode.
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

        extension(Font)
        {
            /// <summary>iText 5's Font.FontFamily; its members are the port's family numbers, which its Font constructor takes.</summary>
            public static FontFamilies FontFamily => FontFamilies.Instance;
        }

        extension(PdfSignatureAppearance)
        {
            /// <summary>iText 5's PdfSignatureAppearance.RenderingMode, as the port's SignatureRender values.</summary>
            public static RenderingModes RenderingMode => RenderingModes.Instance;
        }

        extension(PdfSignatureAppearance appearance)
        {
            /// <summary>iText 5's SignatureRenderingMode: the port's Render.</summary>
            public PdfSignatureAppearance.SignatureRender SignatureRenderingMode
            {
                get => appearance.Render;
                set => appearance.Render = value;
            }
        }

        extension(Image)
        {
            /// <summary>iText 5's form; the port reads the image the same way whatever the flag.</summary>
            public static Image GetInstance(byte[] imgb, bool recoverFromImageError) => Image.GetInstance(imgb);
        }
    }

    public sealed class FontFamilies
    {
        internal static readonly FontFamilies Instance = new FontFamilies();
        public int HELVETICA => Font.HELVETICA;
    }

    public sealed class RenderingModes
    {
        internal static readonly RenderingModes Instance = new RenderingModes();
        public PdfSignatureAppearance.SignatureRender DESCRIPTION => PdfSignatureAppearance.SignatureRender.Description;
        public PdfSignatureAppearance.SignatureRender GRAPHIC_AND_DESCRIPTION => PdfSignatureAppearance.SignatureRender.GraphicAndDescription;
        /// <summary>The port has no image-only mode; the nearest is the image with the description beside it.</summary>
        public PdfSignatureAppearance.SignatureRender GRAPHIC => PdfSignatureAppearance.SignatureRender.GraphicAndDescription;
    }
}
