/*
 * Icons a menu button can show: Play or Replay.
 */
namespace Assets.Main.Common.src.MonoBehaviours
{
    public enum ButtonIcons
    {
        Play,
        Replay,
    }
}
