/*
 * A reward with a settable Value that is granted through Claim.
 */
namespace DefaultNamespace {
    public interface IRewardBoost {
        int Value { get; set; }

        void Claim();
    }
}
