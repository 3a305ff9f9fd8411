using System.IO;

namespace tr.gov.galrebex.renvevik.esya.asn.util
{
	/// <summary>
	/// File helpers for encoded structures: write bytes to a file and read a whole file back.
	/// </summary>
	public static class AsnIO
	{
		/// <summary>
		/// Writes the bytes to the file at path, replacing any earlier content.
		/// </summary>
		public static void dosyayaz(byte[] data, string path)
		{
			File.WriteAllBytes(path, data);
		}

		/// <summary>
		/// Reads the whole file at path.
		/// </summary>
		public static byte[] dosyadanOKU(string path)
		{
			return File.ReadAllBytes(path);
		}
	}
}
