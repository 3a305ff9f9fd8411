/*
 * Extension methods that encode a string as base64 of its bytes in the given Encoding, and decode
 * base64 back to a string with that Encoding.
 */
using System;
using System.Text;

namespace EReceteDeneme.Google
{
    public static class Base64Helper
    {
        /// <summary>
        /// Bir stringi base64'e çevirir
        /// </summary>
        public static string ToBase64(this Encoding encoding, string text)
        {
            // Null input gives null here, while the decoder below turns null into an empty string.
            if (text == null)
                return null;
            var textAsBytes = encoding.GetBytes(text);
            return System.Convert.ToBase64String(textAsBytes);
        }

        /// <summary>
        /// Base64 bir stringi çözer
        /// </summary>
        public static string TryParseBase64(this Encoding encoding, string encodedText)
        {
            var parsedText = "";
            if (encodedText == null)
                return "";
            // Malformed base64 or a decoding failure is caught, so the caller gets an empty
            // string, just as for null input.
            try
            {
                var bytes = System.Convert.FromBase64String(encodedText);
                parsedText = encoding.GetString(bytes);
                return parsedText;
            }
            catch(Exception)
            {
                return "";
            }
        }
    }
}
