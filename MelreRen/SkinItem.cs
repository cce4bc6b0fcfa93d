/*
 * A skin asset with an optional material and prefab; Use always refuses, and the preview shows the
 * prefab, or else the material.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    [CreateAssetMenu(menuName = "MelreRen/Skin System/Skin Item")]
    public class SkinItem : GItem
    {
        public Material Material;
        public GameObject Prefab;

        public override bool Use(int quantity)
        {
            return false;
        }

        public override UnityEngine.Object GetPreviewObject()
        {
            return Prefab != null ? Prefab : Material;
        }
    }
}
