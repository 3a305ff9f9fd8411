/*
 * Lists object identifier arcs as int arrays. These are id_kp_OCSPSigning, plus id_pkix_ocsp and
 * eight children that each add one final arc from 1 to 8.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.ocsp {

public class _ocspValues {

    public static readonly int[] id_kp_OCSPSigning = {1, 3, 6, 1, 5, 5, 7, 3, 9};

    public static readonly int[] id_pkix_ocsp = {1, 3, 6, 1, 5, 5, 7, 48, 1};

    public static readonly int[] id_pkix_ocsp_basic = {1, 3, 6, 1, 5, 5, 7, 48, 1, 1};

    public static readonly int[] id_pkix_ocsp_nonce = {1, 3, 6, 1, 5, 5, 7, 48, 1, 2};

    public static readonly int[] id_pkix_ocsp_crl = {1, 3, 6, 1, 5, 5, 7, 48, 1, 3};

    public static readonly int[] id_pkix_ocsp_response = {1, 3, 6, 1, 5, 5, 7, 48, 1, 4};

    public static readonly int[] id_pkix_ocsp_nocheck = {1, 3, 6, 1, 5, 5, 7, 48, 1, 5};

    public static readonly int[] id_pkix_ocsp_archive_cutoff = {1, 3, 6, 1, 5, 5, 7, 48, 1, 6};

    public static readonly int[] id_pkix_ocsp_service_locator = {1, 3, 6, 1, 5, 5, 7, 48, 1, 7};

    public static readonly int[] id_pkix_ocsp_pref_sig_algs = {1, 3, 6, 1, 5, 5, 7, 48, 1, 8};

    /// <summary>
    /// TBSRequest, Version and the _SeqOf types hand this array to Asn1Type.SetKey2. readonly fixes
    /// the reference, not the array's contents.
    /// </summary>
    public static readonly byte[] _rtkey = new byte[64];   // 64 octets, 512 bits
} // End of class _ocspValues

} // End of package 'tr.gov.galrebex.renvevik.esya.asn.ocsp'
