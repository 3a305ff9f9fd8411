/*
 * Loads a certificate validation policy from a file path, using the path from
 * Requirements.PolicyFile when none has been set.
 */
using System;
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

namespace TalleZo
{
    public class SignerPolicy : ISignerPolicy
    {
        ValidationPolicy _policy;
        private string _defaultPolicyPath
        {
            get
            {
                return new Requirements.PolicyFile().FileFullName;
            }
        }
        /// <summary>
        /// Null until SetPolicy gets a non-null path; CurrentPolicyPath then falls back to the
        /// default path, evaluated anew on each read.
        /// </summary>
        string _currentPolicyPath;
        public string CurrentPolicyPath
        {
            get
            {
                return _currentPolicyPath ?? _defaultPolicyPath;
            }
            set
            {
                _currentPolicyPath = value;
            }
        }
        public ValidationPolicy Policy
        {
            get
            {
                return _policy;
            }
            set
            {
                _policy = value;
            }
        }
        public SignerPolicy(string policyPath = null)
        {
            _policy = SetPolicy(policyPath);
        }
        /// <summary>
        /// A null argument keeps the current path, so SetPolicy(null) reloads the same file. The
        /// policy read is stored in Policy and returned, and read errors reach the caller.
        /// </summary>
        public ValidationPolicy SetPolicy(string policyPath)
        {
            try
            {
                if (policyPath != null)
                {
                    CurrentPolicyPath = policyPath;
                }
                Policy = PolicyReader.readValidationPolicy(CurrentPolicyPath);
                return Policy;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
