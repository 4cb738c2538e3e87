/*
 * Carries a message string to payment callbacks; GetMsg returns an empty string when the object is
 * built without one.
 */
namespace com.norriria.gameworks
{
    public class PaymentCallbackMsg : IPaymentCallbackMsg
    {
        private string tMsg = string.Empty;
        public PaymentCallbackMsg() { }
        public PaymentCallbackMsg(string msg)
        {
            tMsg = msg;
        }
        public string GetMsg()
        {
            return tMsg;
        }
    }
}
