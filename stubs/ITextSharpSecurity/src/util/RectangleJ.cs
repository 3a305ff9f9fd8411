// Stands in for iText 5's System.util.RectangleJ (x, y, width, height), with the conversion to
// the port's iTextSharp.text.Rectangle that iText 5's Rectangle(RectangleJ) constructor made.
using iTextSharp.text;

namespace System.util
{
    public class RectangleJ
    {
        public RectangleJ(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; }
        public float Y { get; }
        public float Width { get; }
        public float Height { get; }

        public static implicit operator Rectangle(RectangleJ r)
        {
            return new Rectangle(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }
    }
}
