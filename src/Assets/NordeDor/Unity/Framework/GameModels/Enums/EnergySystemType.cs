/*
 * Game modes an energy system can belong to: Campaing, Arena or Challenge.
 */
namespace Nordedor.Framework.UnityComponents.EnergySystems
{
    public enum EnergySystemType
    {
        Campaing,
        Arena,
        Challenge
    }
}
