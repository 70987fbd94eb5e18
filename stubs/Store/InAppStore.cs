// Stand-in for the app store's in-app billing, not a store: nothing can be paid here, so every purchase answers
// unpaid and a restore finds nothing. Only a test's own call to PayForTests makes it answer paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Store
{
    public static class InAppStore
    {
        private static readonly List<string> owned = new List<string>();
        private static bool paying;

        /// <summary>For tests only: from now on purchases are paid (and remembered for a restore), or not.</summary>
        public static void PayForTests(bool pay)
        {
            paying = pay;
        }

        internal static void Reset()
        {
            paying = false;
            owned.Clear();
        }

        public static void Purchase(string productId, Action<bool> done)
        {
            Engine.Print("[store] purchase " + productId + ": " + (paying ? "paid" : "not paid"));
            if (paying)
                owned.Add(productId);
            // done runs before Purchase returns, while a real store answers later.
            done(paying);
        }

        public static void RestorePurchases(Action<string[]> restored)
        {
            Engine.Print("[store] restore purchases: " + (owned.Count == 0 ? "none" : string.Join(", ", owned)));
            restored(owned.ToArray());
        }
    }
}
