#region

using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

#endregion
/// <summary>
///    Contain main Menu initiate methods
/// </summary>
public class MenuManager : MonoBehaviour
{
    /// <summary>
    /// Sholud be MenuManager or no
    /// </summary>
    public bool destroyOnLoad = true;

    /// <summary>
    /// Singleton realisation
    /// </summary>
    private static MenuManager initiates = null;

    /// <summary>
    /// Properties for MenuManager
    /// </summary>
    public static MenuManager Initiates
    {
        get { return initiates; }
        set { initiates = value; }
    }

    /// <summary>
    /// Methods which implement single object live cycles
    /// </summary>
    private void Awake()
    {
        // The first instance wins; a duplicate destroys only this component, not its GameObject.
        if (initiates == null)
        {
            initiates = this;
        }
        else if (!initiates.Equals(this))
        {
            Destroy(this);
        }

        // This runs even for a destroyed duplicate and keeps the surviving singleton alive across
        // scene loads.
        if (!destroyOnLoad)
        {
            DontDestroyOnLoad(initiates);
        }
    }

    /// <summary>
    /// This scene load level for him id (name)
    /// </summary>
    /// <param name="levelID">id of level</param>
    public void LoadLevelById(int levelID = 0)
    {
        // Ids at or above levelCount are ignored.
        if (Application.levelCount > levelID)
        {
            Application.LoadLevel(levelID);
        }
    }

  

    private void Start()
    {
        // Counts one start each time a MenuManager is created, including duplicates whose
        // component is destroyed after Start has been scheduled.
        PrefabController.AddCountingStart();
        print("run");
        
        Application.runInBackground = false;
    }
}
