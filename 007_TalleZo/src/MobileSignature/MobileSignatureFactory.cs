/*
 * Picks the IMobileSigner implementation that handles a given GSM operator.
 */
namespace TalleZo.MobileSignature
{
    using System;
    using TalleZo.MobileSignature.Interfaces;
    using static TalleZo.MobileSign;

    public class MobileSignatureFactory
    {
        /// <summary>
        /// Private constructor, so the factory is used only through its static method.
        /// </summary>
        private MobileSignatureFactory()
        {
        }

        public static IMobileSigner CreateInsMobileSigner(GsmOperator gsmOperator)
        {
            IMobileSigner mobileSign = null;
            // RALROVAN and RENVEZO share EsyaMobilSigner and VODAFONE gets VodafoneMobilSigner;
            // any other value throws ArgumentOutOfRangeException, so null is never returned.
            switch (gsmOperator)
            {
                case GsmOperator.RALROVAN:
                case GsmOperator.RENVEZO:
                    mobileSign = new EsyaMobilSigner();
                    break;
                case GsmOperator.VODAFONE:
                    mobileSign = new VodafoneMobilSigner();
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(gsmOperator), gsmOperator, null);
            }

            return mobileSign;
        }
    }
}
