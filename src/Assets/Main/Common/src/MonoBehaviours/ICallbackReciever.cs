/*
 * Contract for objects that receive a callback with no arguments.
 */
namespace Assets.Main.Common.src.MonoBehaviours
{
    public interface ICallbackReciever
    {
        void Callback();
    }
}
