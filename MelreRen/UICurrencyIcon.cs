/*
 * Registers this icon's GameObject as a named item of the "coinView" screen once "GameView" is
 * shown and "coinView" is shown or opened. An empty icon name only logs an error, and nothing is
 * registered.
 */
using UnityEngine;
using MelreRen;

public class UICurrencyIcon : MonoBehaviour
{
    [SerializeField]private GCurrency m_currency;
    [SerializeField]private string m_iconName;

    public void Start()
    {
        ScreenView.ShowOrOpen("GameView",
                              () =>
                              {
                                  if (m_iconName.Length == 0) Debug.LogError("No icon name");
                                  else
                                  {
                                      ScreenView.ShowOrOpen("coinView", "", () =>
                                      {
                                          // "coinView" is looked up relative to whichever
                                          // ScreenView is active when this callback runs.
                                          var screenIcoView =
                                              ScreenView.GetView<ScreenView>(UIViewManager.GetActiveView<ScreenView>(),
                                                                             "coinView");
                                          screenIcoView.AddItemRelative(gameObject,
                                                                        m_iconName);
                                      });
                                  }
                              });
    }
}
