namespace tr.gov.galrebex.renvevik.esya.asn.cmp
{
	/// <summary>
	/// Module values of cmp: the key passed to SetKey2, and the element names PKIBody.ElemName
	/// returns. The texts of these names are not in the repository; each holds its own name.
	/// </summary>
	public class _cmpValues
	{
		public const string _IR = nameof(_IR);
		public const string _IP = nameof(_IP);
		public const string _CR = nameof(_CR);
		public const string _CP = nameof(_CP);
		public const string _P10CR = nameof(_P10CR);
		public const string _POPDECC = nameof(_POPDECC);
		public const string _POPDECR = nameof(_POPDECR);
		public const string _KUR = nameof(_KUR);
		public const string _KUP = nameof(_KUP);
		public const string _KRR = nameof(_KRR);
		public const string _KRP = nameof(_KRP);
		public const string _RR = nameof(_RR);
		public const string _RP = nameof(_RP);
		public const string _CCR = nameof(_CCR);
		public const string _CCP = nameof(_CCP);
		public const string _CKUANN = nameof(_CKUANN);
		public const string _CANN = nameof(_CANN);
		public const string _RANN = nameof(_RANN);
		public const string _CRLANN = nameof(_CRLANN);
		public const string _PKICONF = nameof(_PKICONF);
		public const string _NESTED = nameof(_NESTED);
		public const string _GENM = nameof(_GENM);
		public const string _GENP = nameof(_GENP);
		public const string _ERROR = nameof(_ERROR);
		public const string _CERTCONF = nameof(_CERTCONF);
		public const string _POLLREQ = nameof(_POLLREQ);
		public const string _POLLREP = nameof(_POLLREP);
		public const string _CVCREQ = nameof(_CVCREQ);
		public const string _AnonymousDefault = nameof(_AnonymousDefault);
		// runtime license key placeholder
		static public readonly byte[] _rtkey = new byte[64];
	}
}
