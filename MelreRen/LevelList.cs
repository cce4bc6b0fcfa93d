/*
 * Holds the ordered level assets that the level manager looks up by level number.
 */
using UnityEngine;

namespace MelreRen;

public class LevelList : ScriptableObject
{
    public GameLevel[] Levels;
}
