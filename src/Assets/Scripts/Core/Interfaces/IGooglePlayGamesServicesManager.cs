#region

#endregion

namespace Assets.Scripts.Core.Interfaces
{
    /// <summary>
    /// Marks the games-service manager that signs in and reports achievements and scores.
    /// </summary>
    internal interface IGooglePlayGamesServicesManager
    {
    }
}
