using UnityEngine;
using UnityEngine.UI;
using MelreRen;

public class IAPRestoreButton : UIBehaviour
{
    [SerializeField]
    private Button m_button;

    protected void Awake()
    {
        m_button.onClick.AddListener(OnClick);
    }

    protected override void OnEnable()
    {
        // Subscribed only while enabled, so a disabled button misses initialization and keeps its
        // previous interactable state.
        IAP.OnPurchasingInitialized.AddListener(OnInitialized);
    }

    protected override void OnDisable()
    {
        IAP.OnPurchasingInitialized.RemoveListener(OnInitialized);
    }

    private void OnInitialized(bool success)
    {
        // Interactable only when initialization succeeded and the IAP objects are loaded; a failed
        // initialization disables it again.
        m_button.interactable = success && IAP.AreIAPObjectsLoaded();
    }

    private void OnClick()
    {
        IAP.RestorePurchases(OnPurchaseRestoreStatus);
    }

    private void OnPurchaseRestoreStatus(bool success)
    {
    }
}
