/*
 * Sells one store product that triggers an instant upgrade. Start requests the configured billing
 * products and shows a placeholder on the buy button. When the request finishes, the matching
 * product's localized price is formatted into the button's original text. A click before the
 * product is known is remembered and acted on once the request returns. A finished purchase either
 * raises OnInstantUpgradeBought or shows an error alert.
 */
using Assets;
using Assets.Scripts.EventClasses;
using UnityEngine;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

public class InAppPurchaseController : MonoBehaviour
{
    public string InstantBuyProductId;
    public GameObject HideUiLayer;

    public Button InstantUpgradeButton;
    public DefaultEvent OnInstantUpgradeBought = new DefaultEvent();
    private TMPro.TextMeshProUGUI _buttonText;
    /// <summary>
    /// Holds the button's original text, used as the format string for the localized price.
    /// </summary>
    private string _buttonTextTemplate;
    private BillingProduct _instantUpgradeProduct;

    /// <summary>
    /// Set by a click that comes before the product list; checked when the list arrives.
    /// </summary>
    private bool _showBuyWhenReady;

    // Use this for initialization
    private void Start()
    {
        _buttonText = InstantUpgradeButton.GetComponentInChildren<TMPro.TextMeshProUGUI>();
        _buttonTextTemplate = _buttonText.text;
        _buttonText.text = "connecting store";

        // The button keeps the placeholder text until OnDidFinishProductsRequest fills in the
        // price.
        NPBinding.Billing.RequestForBillingProducts(NPSettings.Billing.Products);
    }

    private void Update()
    {
    }

    public void RequestBillingProducts()
    {
    }

    private void OnEnable()
    {
        Billing.DidFinishRequestForBillingProductsEvent += OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent += OnDidFinishTransaction;
    }

    private void OnDisable()
    {
        Billing.DidFinishRequestForBillingProductsEvent -= OnDidFinishProductsRequest;
        Billing.DidFinishProductPurchaseEvent -= OnDidFinishTransaction;
    }

    private void OnDidFinishProductsRequest(BillingProduct[] _regProductsList, string _error)
    {
        if (_error != null)
        {
            NPBinding.UI.ShowToast("Shop connection error: " + _error, eToastMessageLength.LONG);
        }
        else
        {
            foreach (var product in _regProductsList)
            {
                // Accepts the plain id or the same id with an "ios_" prefix, so one
                // InstantBuyProductId setting matches both forms.
                if (product.ProductIdentifier == InstantBuyProductId ||
                    product.ProductIdentifier == "ios_" + InstantBuyProductId)
                {
                    _instantUpgradeProduct = product;
                    _buttonText.text = string.Format(_buttonTextTemplate, product.LocalizedPrice);
                    break;
                }
            }

            if (_instantUpgradeProduct == null)
                NPBinding.UI.ShowToast("Could not find product " + InstantBuyProductId, eToastMessageLength.LONG);
        }

        // Runs after either branch, so a click remembered in InstantBuyClick now starts the
        // purchase.
        if (_showBuyWhenReady)
            StartBuy();
    }

    private void OnDidFinishTransaction(BillingTransaction _transaction)
    {
        if (_transaction == null)
            return;

        // A transaction counts as success only when it is both verified and PURCHASED; every other
        // combination goes to the error alert.
        if (_transaction.VerificationState == eBillingTransactionVerificationState.SUCCESS
            && _transaction.TransactionState == eBillingTransactionState.PURCHASED)
        {
            OnInstantUpgradeBought.Invoke();
        }
        else
        {
            // Later checks overwrite earlier ones, so a refunded or restored state wins over a
            // verification message. If no check matches, the alert shows an empty message.
            var msg = string.Empty;
            if (_transaction.VerificationState == eBillingTransactionVerificationState.NOTCHECKED)
                msg = "Transaction has not been verified.";

            if (_transaction.VerificationState == eBillingTransactionVerificationState.FAILED)
                msg = "Sorry, something went wrong :/\n" + _transaction.Error;

            if (_transaction.TransactionState == eBillingTransactionState.REFUNDED)
                msg = "Transaction has been refunded.";

            if (_transaction.TransactionState == eBillingTransactionState.RESTORED)
                msg = "Transaction has been restored.";

            ShowError(msg);
        }
    }

    private void ShowError(string msg)
    {
        Events.Post(this, EventEnum.ErrorOccured, null);

        NPBinding.UI.ShowAlertDialogWithSingleButton("Error", msg, "Ok", null);
        HideUiLayer.SetActive(false);
    }

    public void InstantBuyClick()
    {
        Events.Post(this, EventEnum.ButtonClicked, null);
        if (_instantUpgradeProduct != null)
        {
            HideUiLayer.SetActive(true);
            StartBuy();
        }
        else
        {
            _showBuyWhenReady = true;
        }
    }

    private void StartBuy()
    {
        NPBinding.Billing.BuyProduct(_instantUpgradeProduct);
        HideUiLayer.SetActive(false);
    }
}
