using System;
using UnityEngine;
using UnityEngine.UI;

namespace MelreRen {
    /// <summary>
    /// Handler para animar la propiedad "color" de un trget que es especificamente de tipo UI Graphic.
    /// </summary>
    [Serializable]
    public class UIAnimationGraphicColorHandler : UIAnimationColorHandler {
        /// <summary>
        /// Devuelve el color especificado por el target.
        /// </summary>
        public override Color GetColor(UnityEngine.Object target) { return ((Graphic) target).color; }

        /// <summary>
        /// Establece el color especificado por el target.
        /// </summary>
        public override void SetColor(UnityEngine.Object target, Color color) { ((Graphic) target).color = color; }

        /// <summary>
        /// Both this handler and the punch color handler report the same property id, so anything
        /// keyed on it treats them as the same Graphic color property.
        /// </summary>
        internal override AnimationTargetProperty GetTargetPropertyId() { return AnimationTargetProperty.GRAPHIC_COLOR; }
    }
}
