/*
 * Page of the debug overlay; a page with no categories appears under Misc.
 */
using UnityEngine;

public interface IDebugMenu
{
	string GetUIName();

	string[] GetUICategories();

	void OnDebugGUI();

	bool IsMenuUsable();
}
