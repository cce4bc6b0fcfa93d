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
        base.OnEnable();
        // Subscribed only while enabled; an initialization that happened before is read at once.
        IAP.OnPurchasingInitialized.AddListener(OnInitialized);
        if (IAP.IsInitialized)
            OnInitialized(true);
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
        // Restored products arrive through the store's purchase processing; only the status is reported here.
        Debug.Log("[IAPRestoreButton] Restore purchases " + (success ? "succeeded" : "failed"));
    }
}
