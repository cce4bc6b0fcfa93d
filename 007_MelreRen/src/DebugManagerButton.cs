using UnityEngine;
using UnityEngine.UI;

public class DebugManagerButton : MonoBehaviour
{
	/// <summary>
	/// Button that opens the debug manager from the game's UI.
	/// </summary>
	private Button m_button;

	protected void Start()
	{
	}

	private void SetButtonVisibility(bool active)
	{
	}

	private void OnClick()
	{
	}
}
