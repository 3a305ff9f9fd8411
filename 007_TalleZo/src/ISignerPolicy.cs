/*
 * Describes a signer policy, where SetPolicy takes a policy path and returns a ValidationPolicy.
 */
using tr.gov.galrebex.renvevik.esya.api.certificate.validation.policy;

namespace TalleZo
{
    public interface ISignerPolicy
    {
        string CurrentPolicyPath { get; }

        ValidationPolicy Policy { get; }

        ValidationPolicy SetPolicy(string policyPath);
    }
}
