/*
 * Shows the attached Button only if a DebugManager instance exists when Start runs; clicking it
 * opens the debug overlay.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugManagerButton : MonoBehaviour
{
	private Button m_button;

	protected void Start()
	{
		m_button = GetComponent<Button>();
		m_button.onClick.AddListener(OnClick);
		SetButtonVisibility(MelreRen.DebugManager.Instance != null);
	}

	private void SetButtonVisibility(bool active)
	{
		gameObject.SetActive(active);
	}

	private void OnClick()
	{
		MelreRen.DebugManager.Instance.OpenDebugManager();
	}
}
