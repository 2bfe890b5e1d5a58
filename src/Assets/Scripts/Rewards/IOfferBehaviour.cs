using Assets.Scripts.Game;

namespace Assets.Scripts.Rewards
{
    /// <summary>
    /// An offer on the game-over screen: Init gets the run and the totals, IsValidOffer says
    /// whether it fits them, and Activate shows it.
    /// </summary>
    public interface IOfferBehaviour
    {
        bool IsValidOffer { get; }
        /// <summary>
        /// True when taking the offer leaves the game-over screen for another scene.
        /// </summary>
        bool CanNavigateScene { get; }

        void Init(Statistics currentStats, Statistics totalStats);
        void Activate();
    }
}
