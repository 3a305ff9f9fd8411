/*
 * Holds object identifier arcs as int arrays, where the three QC entries extend id_etsi_qcs by a
 * final 1, 2 or 3. It also holds the key array that the package's types register.
 */
namespace tr.gov.galrebex.renvevik.esya.asn.etsiqc {

public class _etsiqcValues {

    public static readonly int[] id_etsi_qcs = {0, 4, 0, 1862, 1};

    public static readonly int[] id_etsi_qcs_QcCompliance = {0, 4, 0, 1862, 1, 1};

    public static readonly int[] id_etsi_qcs_QcLimitValue = {0, 4, 0, 1862, 1, 2};

    public static readonly int[] id_etsi_qcs_QcRetentionPeriod = {0, 4, 0, 1862, 1, 3};

    public static readonly byte[] _rtkey = new byte[64];   // 64 octets, 512 bits
} // End of class _etsiqcValues

} // End of package 'tr.gov.galrebex.renvevik.esya.asn.etsiqc'
