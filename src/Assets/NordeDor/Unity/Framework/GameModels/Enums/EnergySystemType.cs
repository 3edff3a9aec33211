/*
 * Game modes an energy system can belong to: Campaing, Arena or Challenge.
 */
namespace Assets.NordeDor.Unity.Framework.GameModels.Enums
{
    public enum EnergySystemType
    {
        Campaing,
        Arena,
        Challenge
    }
}
