/*
 * Extends EntegrasyonBasvuruTemel with a BisFile string and keeps its inherited toJSON.
 */
namespace WebSocketSigner.Basvuru
{
    public class EntegrasyonBasvuruBis : EntegrasyonBasvuruTemel
    {
        public string BisFile { get; set; }
    }
}
