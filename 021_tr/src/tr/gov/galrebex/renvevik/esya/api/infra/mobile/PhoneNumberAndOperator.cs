/*
 * Keeps a subscriber's phone number and operator as read-only values behind the UserIdentifier
 * interface; neither is checked, so a null or any string is stored and returned as given.
 */
namespace tr.gov.galrebex.renvevik.esya.api.infra.mobile
{
    /// <summary>A subscriber named by phone number and operator.</summary>
    public class PhoneNumberAndOperator : UserIdentifier
    {
        private readonly string mPhoneNumber;
        private readonly Operator mOperator;

        public PhoneNumberAndOperator(string aPhoneNumber, Operator aOperator)
        {
            mPhoneNumber = aPhoneNumber;
            mOperator = aOperator;
        }

        public string getPhoneNumber()
        {
            return mPhoneNumber;
        }

        public Operator getOperator()
        {
            return mOperator;
        }
    }
}
