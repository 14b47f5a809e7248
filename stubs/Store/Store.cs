// Plain stand-in for the app store's purchase plug-in (not rebuilt): a purchase button with a
// product id and a completed event, as the plug-in puts in a scene. The store answers unpaid; only a
// test's own call to StoreStandIn.AnswerPaidForTest makes it answer paid.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        internal static bool s_AnswerPaid;

        /// <summary>For tests only: nothing in the game or its start calls this.</summary>
        public static void AnswerPaidForTest(bool paid)
        {
            s_AnswerPaid = paid;
        }
    }

    public class IAPButton : MonoBehaviour
    {
        public string productId = string.Empty;
        public UnityEvent onPurchaseComplete = new UnityEvent();

        /// <summary>The button's press: asks the store, which answers unpaid.</summary>
        public void PurchaseProduct()
        {
            if (!StoreStandIn.s_AnswerPaid)
            {
                Debug.Log("Store: " + productId + " not paid");
                return;
            }
            Debug.Log("Store: " + productId + " paid");
            onPurchaseComplete.Invoke();
        }
    }
}
