/*
 * Accumulates the outcome of checking one signature as a three-level state that only gets worse:
 * VALID at the start, INCOMPLETE after a point that could not be checked, INVALID after a failure.
 * fail, incomplete and addCounterSignatureResult are the only code that changes the state, and
 * each message is kept in the order it was added. toXml turns the result and its counter-signature
 * results into a nested XML tree.
 */
using System.Collections.Generic;
using System.Xml;

namespace tr.gov.galrebex.renvevik.esya.api.xmlsignature
{
    /// <summary>
    /// Outcome of XMLSignature.verify: VALID, INCOMPLETE (nothing wrong was found, but something
    /// could not be checked) or INVALID, with the reasons and the results of counter-signatures.
    /// </summary>
    public class ValidationResult
    {
        internal const string VALID = "VALID";
        internal const string INCOMPLETE = "INCOMPLETE";
        internal const string INVALID = "INVALID";

        private readonly string mSignatureId;
        private readonly List<string> mMessages = new List<string>();
        private readonly List<ValidationResult> mCounterSignatureResults = new List<ValidationResult>();
        /// <summary>
        /// The state starts at VALID, so a result that received no calls reports VALID with no
        /// messages.
        /// </summary>
        private string mType = VALID;

        internal ValidationResult(string aSignatureId)
        {
            mSignatureId = aSignatureId;
        }

        internal string Type
        {
            get { return mType; }
        }

        internal void fail(string aMessage)
        {
            mType = INVALID;
            mMessages.Add(aMessage);
        }

        internal void incomplete(string aMessage)
        {
            // An INVALID result is not lowered back to INCOMPLETE, but the message is still
            // recorded.
            if (mType == VALID)
                mType = INCOMPLETE;
            mMessages.Add(aMessage);
        }

        internal void addCounterSignatureResult(ValidationResult aResult)
        {
            mCounterSignatureResults.Add(aResult);
            // A counter-signature's state propagates upward: INVALID makes this result INVALID,
            // INCOMPLETE only downgrades a VALID result, and VALID changes nothing.
            if (aResult.mType == INVALID)
                mType = INVALID;
            else if (aResult.mType == INCOMPLETE && mType == VALID)
                mType = INCOMPLETE;
        }

        public string toXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(toElement(doc));
            return doc.OuterXml;
        }

        private XmlElement toElement(XmlDocument aDoc)
        {
            XmlElement e = aDoc.CreateElement("ValidationResult");
            e.SetAttribute("type", mType);
            // An empty or missing Id leaves out the signature attribute.
            if (!string.IsNullOrEmpty(mSignatureId))
                e.SetAttribute("signature", mSignatureId);
            foreach (string message in mMessages)
            {
                XmlElement m = aDoc.CreateElement("Message");
                m.InnerText = message;
                e.AppendChild(m);
            }
            foreach (ValidationResult counter in mCounterSignatureResults)
            {
                XmlElement c = aDoc.CreateElement("CounterSignature");
                // The recursion writes one CounterSignature wrapper per child result, nested as
                // deeply as the counter-signatures are.
                c.AppendChild(counter.toElement(aDoc));
                e.AppendChild(c);
            }
            return e;
        }
    }
}
