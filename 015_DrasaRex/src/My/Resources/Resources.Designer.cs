using System.Drawing;

namespace DrasaRex.My.Resources
{
    // The VB project's resources that frmPin shows next to the certificate (valid / not valid). The original
    // images are not in the repository: blank placeholders of the same use stand in for them.
    internal static class Resources
    {
        internal static Bitmap certOK => new Bitmap(16, 16);

        internal static Bitmap certBroken => new Bitmap(16, 16);
    }
}
