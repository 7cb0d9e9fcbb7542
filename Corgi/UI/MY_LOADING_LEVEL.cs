namespace Corgi.UI
{
    /// <summary>
    /// The level a GameSceneLoader load heads for: the main scene or the combat scene.
    /// </summary>
    public enum MY_LOADING_LEVEL
    {
        MAIN,
        COMBAT,
    }
}
