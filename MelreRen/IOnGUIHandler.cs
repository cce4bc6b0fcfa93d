namespace MelreRen
{
    /// <summary>
    /// Something OnGUIManager draws while ShouldShow, as last polled, is true.
    /// </summary>
    public interface IOnGUIHandler
    {
        bool ShouldShow();

        void OnGUINoAlloc();
    }
}
