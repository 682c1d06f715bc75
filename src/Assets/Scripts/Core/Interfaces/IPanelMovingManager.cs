#region

using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core.Interfaces
{
    /// <summary>
    /// Interface for panels
    /// </summary>
    internal interface IPanelMovingManager
    {
        /// <summary>
        /// Return null or panel which have OnFocus now
        /// </summary>
        /// <returns>null or Current panel on foucse</returns>
        GameObject GetPanelOnFocuse();
        /// <summary>
        /// Logic for esckey
        /// </summary>
        void EscapeHandler();
    }
}
