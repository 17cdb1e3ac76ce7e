public static class MainEum
{
    /// <summary>
    /// MainSceneManager.HasNews keys: 11 + the main-menu item index.
    /// </summary>
    public static class MainNews
    {
        public const int hero = 15;
    }
}
