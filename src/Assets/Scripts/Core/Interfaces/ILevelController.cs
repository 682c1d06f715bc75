#region

#endregion

namespace Assets.Scripts.Core.Interfaces
{
    /// <summary>
    /// Marks the controller that loads scenes by index or name.
    /// </summary>
    internal interface ILevelController
    {
    }
}
