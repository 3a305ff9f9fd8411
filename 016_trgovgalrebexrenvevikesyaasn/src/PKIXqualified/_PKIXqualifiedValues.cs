namespace tr.gov.galrebex.renvevik.esya.asn.PKIXqualified
{
	/// <summary>
	/// OIDs under the PKIX arc 1.3.6.1.5.5.7: the .1 arc for certificate extensions, .9 for id_pda
	/// attributes and .11 for id_qcs statements. Every type in this namespace passes _rtkey to
	/// SetKey2.
	/// </summary>
	public class _PKIXqualifiedValues
	{
		public static readonly int[] id_pda;
		public static readonly int[] id_qcs;
      public static readonly byte[] _rtkey;
      public static readonly int[] id_qcs_pkixQCSyntax_v2;
      public static readonly int[] id_qcs_pkixQCSyntax_v1;
      public static readonly int[] id_pe_qcStatements;
      public static readonly int[] id_pe_biometricInfo;
      public static readonly int[] id_pda_countryOfResidence;
      public static readonly int[] id_pda_countryOfCitizenship;
      public static readonly int[] id_pda_gender;
      public static readonly int[] id_pda_placeOfBirth;
      public static readonly int[] id_pda_dateOfBirth;
      static _PKIXqualifiedValues()
		{
         _rtkey = new byte[64];
         // Callers must not write into these arrays: readonly fixes only the reference, and all
         // users share each array.
         id_pda = new int[] { 1, 3, 6, 1, 5, 5, 7, 9 };
            id_qcs = new int[] { 1, 3, 6, 1, 5, 5, 7, 11 };
            // Each child repeats its parent's arcs plus one more; for example id_pda_gender is
            // id_pda with 3 appended.
            id_pda_dateOfBirth = new int[] { 1, 3, 6, 1, 5, 5, 7, 9, 1 };
            id_pda_placeOfBirth = new int[] { 1, 3, 6, 1, 5, 5, 7, 9, 2 };
            id_pda_gender = new int[] { 1, 3, 6, 1, 5, 5, 7, 9, 3 };
            id_pda_countryOfCitizenship = new int[] { 1, 3, 6, 1, 5, 5, 7, 9, 4 };
            id_pda_countryOfResidence = new int[] { 1, 3, 6, 1, 5, 5, 7, 9, 5 };
            id_pe_biometricInfo = new int[] { 1, 3, 6, 1, 5, 5, 7, 1, 2 };
            id_pe_qcStatements = new int[] { 1, 3, 6, 1, 5, 5, 7, 1, 3 };
            id_qcs_pkixQCSyntax_v1 = new int[] { 1, 3, 6, 1, 5, 5, 7, 11, 1 };
            id_qcs_pkixQCSyntax_v2 = new int[] { 1, 3, 6, 1, 5, 5, 7, 11, 2 };
		}
	}
}
