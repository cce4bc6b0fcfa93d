/*
 * Writes each public IGameParameter field's own name into that parameter's Name, both when the
 * asset is enabled and when Unity validates it, so names match the field names the manager uses as
 * cache keys; on validation it also reloads the saved overrides.
 */
using System.Reflection;
using UnityEngine;

namespace MelreRen
{
    public class GameParameterListBase : ScriptableObjectSingleton<GameParameterList>
    {
        protected override void OnEnable()
        {
            foreach (var field in GetType().GetFields())
            {
                if (typeof(IGameParameter).IsAssignableFrom(field.FieldType))
                {
                    (field.GetValue(this) as IGameParameter).Name = field.Name;
                }
            }
            base.OnEnable();
        }

        private void OnValidate()
        {
            foreach (var field in GetType().GetFields())
            {
                if (typeof(IGameParameter).IsAssignableFrom(field.FieldType))
                {
                    (field.GetValue(this) as IGameParameter).Name = field.Name;
                }
            }
            GameParametersManager.LoadOverrides();
        }
    }
}
