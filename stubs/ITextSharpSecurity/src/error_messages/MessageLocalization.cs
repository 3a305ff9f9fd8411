// Stands in for iText 5's iTextSharp.text.error_messages.MessageLocalization. iText's message
// table is not here, so a message is its key followed by its parameters.
namespace iTextSharp.text.error_messages
{
    public static class MessageLocalization
    {
        public static string GetComposedMessage(string key, params object[] p)
        {
            return p.Length == 0 ? key : key + ": " + string.Join(", ", p);
        }
    }
}
