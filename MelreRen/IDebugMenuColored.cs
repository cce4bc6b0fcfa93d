/*
 * Debug page whose menu button uses its own color instead of blue.
 */
using UnityEngine;

public interface IDebugMenuColored : IDebugMenu
{
	Color GetPrimaryColor();
}
