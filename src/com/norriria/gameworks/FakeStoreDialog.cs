using System;
using UnityEngine;

namespace com.norriria.gameworks
{
    /// <summary>
    /// The PC store's purchase dialog, the billing stand-in: no payment is taken here, so it
    /// answers unpaid: the purchase is refused through onFail and nothing is bought.
    /// </summary>
    public class FakeStoreDialog : MonoBehaviour
    {
        /// <summary>
        /// Only a test sets this (the assembly shows it to the tests alone).
        /// </summary>
        internal static bool AnswerPaid = false;

        public void ButItem(string productId, Action<IPaymentCallbackMsg> onSuccess, Action<IPaymentCallbackMsg> onFail)
        {
            CustomDebug.log("[FakeStoreDialog] ButItem " + productId);
            if (AnswerPaid)
            {
                onSuccess(new PaymentCallbackMsg(productId));
            }
            else
            {
                Debug.LogWarning("[FakeStoreDialog] not paid, purchase refused: " + productId);
                if (onFail != null)
                {
                    onFail(new PaymentCallbackMsg("not paid: " + productId));
                }
            }
            Destroy(gameObject);
        }
    }
}
