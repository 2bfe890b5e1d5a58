// Stand-in for VoxelBusters native plugins (VoxelBusters.NativePlugins): the store; lists the products, takes no payment.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
    public enum eBillingTransactionState
    {
        PURCHASED,
        FAILED,
        RESTORED,
        REFUNDED
    }

    public enum eBillingTransactionVerificationState
    {
        NOTCHECKED,
        SUCCESS,
        FAILED
    }

    public class BillingProduct
    {
        public string ProductIdentifier { get; set; }
        /// <summary>The price as the store shows it, with its currency.</summary>
        public string LocalizedPrice { get; set; }
    }

    public class BillingTransaction
    {
        public eBillingTransactionState TransactionState { get; set; }
        public eBillingTransactionVerificationState VerificationState { get; set; }
        public string Error { get; set; }
    }

    /// <summary>
    /// The store: a product request answers (at once) with those of NPSettings.Billing.Products
    /// that were asked for; every purchase answers unpaid (FAILED). Only a test's own call,
    /// SimulatePurchaseSuccess, makes a purchase succeed.
    /// </summary>
    public class Billing
    {
        public static event Action<BillingProduct[], string> DidFinishRequestForBillingProductsEvent;
        public static event Action<BillingTransaction> DidFinishProductPurchaseEvent;

        public void RequestForBillingProducts(BillingProduct[] products)
        {
            var found = new List<BillingProduct>();
            foreach (var asked in products ?? new BillingProduct[0])
            {
                foreach (var known in NPSettings.Billing.Products)
                {
                    if (asked != null && known.ProductIdentifier == asked.ProductIdentifier) found.Add(known);
                }
            }
            var names = new List<string>();
            foreach (var p in found) names.Add(p.ProductIdentifier + " " + p.LocalizedPrice);
            Debug.Log("[Billing] products: " + string.Join(", ", names.ToArray()));
            if (DidFinishRequestForBillingProductsEvent != null) DidFinishRequestForBillingProductsEvent(found.ToArray(), null);
        }

        public void BuyProduct(BillingProduct product)
        {
            string id = product != null ? product.ProductIdentifier : null;
            Debug.Log("[Billing] purchase of " + id + ": not paid");
            Finish(new BillingTransaction
            {
                TransactionState = eBillingTransactionState.FAILED,
                VerificationState = eBillingTransactionVerificationState.FAILED,
                Error = "The payment was not completed."
            });
        }

        /// <summary>
        /// Test hook: the store reports a paid, verified purchase of that product (as if the player
        /// had paid), raising DidFinishProductPurchaseEvent.
        /// </summary>
        public static void SimulatePurchaseSuccess(string productId)
        {
            Debug.Log("[Billing] purchase of " + productId + ": paid (test)");
            Finish(new BillingTransaction
            {
                TransactionState = eBillingTransactionState.PURCHASED,
                VerificationState = eBillingTransactionVerificationState.SUCCESS
            });
        }

        private static void Finish(BillingTransaction transaction)
        {
            if (DidFinishProductPurchaseEvent != null) DidFinishProductPurchaseEvent(transaction);
        }

        internal static void ClearEvents()
        {
            DidFinishRequestForBillingProductsEvent = null;
            DidFinishProductPurchaseEvent = null;
        }
    }

    /// <summary>The project's settings of the native plugins.</summary>
    public static class NPSettings
    {
        private static readonly BillingSettings _billing = new BillingSettings();

        public static BillingSettings Billing { get { return _billing; } }
    }

    public class BillingSettings
    {
        /// <summary>The store's products (the project's setting).</summary>
        public BillingProduct[] Products { get; private set; }

        public BillingSettings()
        {
            Products = new[]
            {
                new BillingProduct { ProductIdentifier = "instant_upgrade", LocalizedPrice = "$0.99" }
            };
        }
    }
}
