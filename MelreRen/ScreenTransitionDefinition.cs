namespace MelreRen
{
    /// <summary>
    /// The view shown to cover the screen during a state transition, and how long it holds the
    /// transition before the change goes on and the view hides again.
    /// </summary>
    [System.Serializable]
    public struct ScreenTransitionDefinition
    {
        public UIViewName TransitionView;
        public float Duration;
    }
}
