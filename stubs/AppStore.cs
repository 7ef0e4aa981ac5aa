// Stand-in for the app store's in-app purchases: no store is reached here. Every purchase answers unpaid,
// unless a test's own call to SetPaid marks that product paid (Host.Reset clears it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store {
    public static class AppStore {
        internal static readonly HashSet<string> paid = new HashSet<string>();

        public static void SetPaid(string productId) { paid.Add(productId); }

        public static void Purchase(string productId, Action<bool> onResult) {
            bool isPaid = paid.Contains(productId);
            Debug.Log("App store: " + productId + (isPaid ? " paid" : " unpaid"));
            onResult(isPaid);
        }
    }
}
