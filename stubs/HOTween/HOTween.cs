// Stand-in for HOTween (Holoville.HOTween; the library is not here): the game only initialises it.
namespace Holoville.HOTween
{
    public static class HOTween
    {
        /// <summary>
        /// Sets up the tween manager; the game makes no HOTween tweens, so there is nothing to run.
        /// </summary>
        public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager)
        {
        }
    }
}
