/*
 * Defines a level asset holding a theme and a tag, both read-only, and a completion percent that
 * is zero unless a subclass overrides it.
 */
using System;
using UnityEngine;

namespace MelreRen;

[Serializable]
public class GameLevel : ScriptableObject
{
    [SerializeField]
    private Theme m_theme;

    [SerializeField]
    private string m_levelTag;

    public Theme LevelTheme => m_theme;
    public string LevelTag => m_levelTag;

    public virtual float GetCompletionPercent()
    {
        return default(float);
    }

    private void OnValidate()
    {
    }
}
