/*
 * Wraps an existing timestamp info object and forwards the three interface methods to it
 * explicitly. It adds read-only properties for the token time, the certificates in its signed data
 * and the timestamp type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using tr.gov.galrebex.renvevik.esya.api.signature.attribute;
using tr.gov.galrebex.renvevik.esya.api.asn.pkixtsp;
using tr.gov.galrebex.renvevik.esya.api.asn.cms;

namespace TalleZo
{
    public class TimeStampInfo : TimestampInfo
    {
        private TimestampInfo _tsInfo;
        public TimeStampInfo(TimestampInfo tsInfo)
        {
            _tsInfo = tsInfo;
        }
        public DateTime Time { get { return _tsInfo.getTSTInfo().getTime(); } }
        /// <summary>
        /// Each certificate is wrapped with 0 in place of the slot index that Terminal passes, and
        /// the Select runs again on every enumeration.
        /// </summary>
        public IEnumerable<Certificate> Certificates { get { return _tsInfo.getSignedData().getCertificates().Select(x => new Certificate(x, 0)); } }

        public TimestampType Type { get { return _tsInfo.getType(); } }

        ESignedData TimestampInfo.getSignedData()
        {
            return _tsInfo.getSignedData();
        }

        ETSTInfo TimestampInfo.getTSTInfo()
        {
            return _tsInfo.getTSTInfo();
        }

        TimestampType TimestampInfo.getType()
        {
            return _tsInfo.getType();
        }
    }
}
