/*
 * Maps strings to sprites in a form that can be held as a serialized field.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    [Serializable]
    public class StringSpriteDictionary : SerializableDictionary<string, Sprite>
    {
    }
}
