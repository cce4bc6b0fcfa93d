/*
 * This is a button that sells one store product. Awake wires the click to Buy, keeps the button
 * disabled and listens for IAP initialization and purchase events. Once the store is ready it
 * looks up the product, shows its localized price, enables the button unless buying here is
 * blocked, and raises the owned event if ownership already holds. A click calls IAP.BuyProduct and
 * raises the success or error event. A purchase notice for this id or a listed identical id
 * re-checks ownership. OnDestroy removes both listeners.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using MelreRen;
using UnityEngine.Purchasing;
using UnityEngine.Events;

[RequireComponent(typeof(UIButton))]
public class IAPPurchaseButton : UIBehaviour
{
    [SerializeField]
    private string m_productID;
    /// <summary>
    /// A recorded purchase of any of these ids counts as owning this product, even when buying
    /// multiple times is allowed.
    /// </summary>
    [SerializeField]
    private string[] m_identicalProductIds;

    [SerializeField]
    private UnityEvent m_onBuySuccess;
    [SerializeField]
    private UnityEvent m_onBuyError;
    [SerializeField]
    private UnityEvent m_onOwned;
    [SerializeField]
    private bool m_canBuyMultiple = false;
    [SerializeField]
    private bool m_preventBuyFromThisButton = false;
    [SerializeField]
    private bool m_hideUntilInitialized = true;
    [SerializeField]
    [Header("Optional")]
    private GameObject m_loadingIndicator;

    [SerializeField]
    private TMP_Text m_priceDisplay;
    [SerializeField]
    private bool m_preventDisplayPrice = false;
    private bool m_isIAPAlreadyOwned;

    public bool IsIAPAlreadyOwned { get => m_isIAPAlreadyOwned; set => m_isIAPAlreadyOwned = value; }

    private UIButton m_uiButton;
    private Product m_product;
    private Button m_button;

    /// <summary>
    /// This guards only the owned event raised from RefreshUI, so a repeated initialization won't
    /// raise it twice. Purchase notifications raise it without this check.
    /// </summary>
    bool m_calledOnOwned = false;

    protected void Awake()
    {
        m_button = GetComponent<Button>();

        m_uiButton = GetComponent<UIButton>();
        m_uiButton.SetupOnClick(Buy);
        m_uiButton.SuccessFeedbackDefinition = CreateFeedback(true);
        m_uiButton.ErrorFeedbackDefinition = CreateFeedback(false);

        // The button stays off until a product is found. If initialization fails or the product
        // lookup returns null, it never turns on.
        m_button.enabled = false;
        m_button.interactable = false;

        IAP.OnPurchasingInitialized.AddListener(OnStoreInitialized);
        IAP.OnProductPurchased.AddListener(OnProductPurchased);
        // Listening before checking means either branch catches initialization. If the store is
        // already initialized, the handler runs at once instead of waiting for an event.
        if (IAP.IsInitialized)
        {
            OnStoreInitialized(true);
        }
        else
        {
            if (m_loadingIndicator != null)
                m_loadingIndicator.SetActive(true);
            if (m_hideUntilInitialized && m_priceDisplay != null)
                m_priceDisplay.text = string.Empty;
        }
    }

    private void OnStoreInitialized(bool success)
    {
        if (success)
        {
            m_product = IAP.GetProduct(m_productID);
            RefreshUI();
        }
    }

    private void RefreshUI()
    {
        // With no product nothing changes: the loading indicator stays visible and the button
        // stays disabled.
        if (m_product != null)
        {
            if (m_loadingIndicator != null)
                m_loadingIndicator.SetActive(false);
            if (m_priceDisplay != null && !m_preventDisplayPrice)
            {
                m_priceDisplay.fontStyle = FontStyles.Normal;
                m_priceDisplay.text = m_product.metadata.localizedPriceString;
            }
            if (!m_preventBuyFromThisButton)
            {
                m_button.enabled = true;
                m_button.interactable = true;
            }

            if (AlreadyOwnsIAP())
            {
                if (!m_calledOnOwned)
                    m_onOwned.Invoke();
                m_calledOnOwned = true;
            }
        }
    }

    private void Buy()
    {
        if (CanBuy())
            IAP.BuyProduct(m_productID, (success) => OnBuyCallback(success));
    }

    private void OnBuyCallback(bool success)
    {
        if (success)
            m_onBuySuccess.Invoke();
        else
            m_onBuyError.Invoke();
    }

    private bool CanBuy()
    {
        return !AlreadyOwnsIAP();
    }

    private bool AlreadyOwnsIAP()
    {
        // The && binds tighter than ||. For example, with m_canBuyMultiple true and m_productID
        // already purchased, the result is false unless the override flag is set or an identical
        // id was purchased.
        return (m_isIAPAlreadyOwned || (IAP.HasPurchasedProduct(m_productID) && !m_canBuyMultiple)
            || IAP.HasPurchasedProduct(m_identicalProductIds));
    }

    private void OnSimilarProductAcquired()
    {
        if (AlreadyOwnsIAP())
            m_onOwned.Invoke();
    }

    private void OnProductAcquired()
    {
        if (AlreadyOwnsIAP())
            m_onOwned.Invoke();
    }

    private void OnProductPurchased(string productId)
    {
        // Notices for unrelated ids are ignored. Both branches fire the owned event only when
        // AlreadyOwnsIAP now holds.
        if (productId == m_productID)
            OnProductAcquired();
        else if (m_identicalProductIds != null && System.Array.IndexOf(m_identicalProductIds, productId) >= 0)
            OnSimilarProductAcquired();
    }

    private void OnDestroy()
    {
        IAP.OnPurchasingInitialized.RemoveListener(OnStoreInitialized);
        IAP.OnProductPurchased.RemoveListener(OnProductPurchased);
    }

    private void Reset()
    {
    }

    private UIButton.FeedbackDefinition CreateFeedback(bool isSuccessFeedback)
    {
        // RewardedAdButton's colours; the haptic tells a success from an error.
        var feedback = RewardedAdButton.CreateFeedback(isSuccessFeedback);
        feedback.HapticType = isSuccessFeedback ? MoreMountains.NiceVibrations.HapticTypes.Success : MoreMountains.NiceVibrations.HapticTypes.Failure;
        return feedback;
    }
}
