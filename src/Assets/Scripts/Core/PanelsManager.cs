/*
 * Opens and closes UI panels and handles the Escape key for the scene. Each panel carries
 * PanelMovingParams, whose OnFocus flag is the shared state. Show sets that flag and hands the
 * panel to DisplayController, ManifestationController or MoveController according to its
 * AnimationType. Close clears the flag and does the reverse, while Escape and GetPanelOnFocuse
 * only read it. Start must run before any Moving panel is shown, since it copies the slide
 * distance into MoveController, and panels passed to Show and Close need both PanelMovingParams
 * and an Animation component.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.Interfaces;
using Assets.Scripts.Core.InternalControllers;
using UnityEngine;

#endregion

namespace Assets.Scripts.Core
{
    public class PanelsManager : MonoBehaviour, IPanelMovingManager
    {
        /// <summary>
        ///     private initiates realising singleton
        /// </summary>
        private static PanelsManager _initiates = null;

        /// <summary>
        ///     This object (reserve) for MoveMangaer. (Basic opject standart size)
        /// </summary>
        public GameObject Etalon;

        /// <summary>
        ///     Quit the application on escape in the first scene
        /// </summary>
        public bool EscapeQuite = true;

        /// <summary>
        ///     properties for singleton
        /// </summary>
        public static PanelsManager Initiates
        {
            get { return _initiates; }
            set { _initiates = value; }
        }

        /// <summary>
        ///     initiate _initiates if it == null
        /// </summary>
        private void Awake()
        {
            // Keeps the first instance; a later one removes only this component with
            // Destroy(this), not its GameObject.
            if (_initiates == null)
            {
                _initiates = this;
            }
            else if (!_initiates.Equals(this))
            {
                Destroy(this);
            }
        }

        private void Start()
        {
            Debug.Log(Screen.width);

            // The reference object's anchored position becomes the slide distance: Etalon at
            // (2560, 1600) gives W = 2560 and H = 1600, so a LEFT slide moves by (-2560, 0).
            MoveController.GetMoveController().W = (int) Etalon.GetComponent<RectTransform>().anchoredPosition.x;
            MoveController.GetMoveController().H = (int) Etalon.GetComponent<RectTransform>().anchoredPosition.y;
        }

        private void Update()
        {
            // Polled every frame because GetKeyDown is true only in the frame the key goes down.
            EscapeHandler();
        }

        public GameObject GetPanelOnFocuse()
        {
            // Returns the first panel with OnFocus set, in the order FindObjectsOfType gives
            // (active objects only), or null when none is focused.
            List<PanelMovingParams> pms = FindObjectsOfType<PanelMovingParams>().ToList();

            foreach (PanelMovingParams pm in pms)
            {
                if (pm.OnFocus)
                {
                    return pm.gameObject;
                }
            }

            return null;
        }

        public void EscapeHandler()
        {
            //if escape
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // find panels with class
                List<PanelMovingParams> pms = FindObjectsOfType<PanelMovingParams>().ToList();

                foreach (PanelMovingParams pm in pms)
                {
                    // A panel without an Animation component ends handling for this press, before
                    // any close or quit.
                    if (pm.GetComponent<Animation>() == null)
                    {
                        return;
                    }

                    // if on focus && EscapeCloseAble && !now playing 
                    if (pm.OnFocus && pm.EscapeCloseAble && !pm.GetComponent<Animation>().isPlaying)
                    {
                        // close this panel
                        Close(pm.gameObject);
                        // Returning after one close means each Escape press closes at most one
                        // panel.
                        return;
                    }
                }

                // Quitting happens only when no panel was closed, the scene index is 0 and
                // EscapeQuite is set; a focused panel that is still animating is passed over and
                // does not block it.
                if (Application.loadedLevel == 0 && EscapeQuite)
                {
                    Application.Quit();
                }
            }
        }

        /// <summary>
        ///     Show panel use animation and paramenat from class PanelParams
        /// </summary>
        /// <param name="panel">which panel for animate</param>
        public void Show(GameObject panel)
        {
            // The click sound plays on every call, even when the guard below ignores the request.
            NoislyController.Initiates.Play("Click");
            var pp = panel.GetComponent<PanelMovingParams>();
            switch (pp.AnimationType)
            {
                case PanelMovingParams.AnimationShowingType.Display:
                {
                    // Ignored while the panel animates or is already focused, so repeated Show
                    // calls do nothing; OnFocus is set before the visual change, so Escape and
                    // GetPanelOnFocuse see it at once.
                    if (!panel.GetComponent<Animation>().isPlaying && !pp.OnFocus)
                    {
                        pp.OnFocus = true;
                        DisplayController.GetDisplayController()
                            .DisplayPanel(pp.Blackout, pp.BackgroundColor, pp.gameObject);
                    }
                    break;
                }
                // Display and Manifestation both pass Blackout and BackgroundColor, which tint the
                // panel's Image when Blackout is set, and then activate the panel.
                case PanelMovingParams.AnimationShowingType.Manifestation:
                {
                    if (!panel.GetComponent<Animation>().isPlaying && !pp.OnFocus)
                    {
                        pp.OnFocus = true;
                        ManifestationController.GetManifestationController()
                            .DisplayPanel(pp.Blackout, pp.BackgroundColor, pp.gameObject);
                    }
                    break;
                }
                case PanelMovingParams.AnimationShowingType.Moving:
                {
                    if (!panel.GetComponent<Animation>().isPlaying && !pp.OnFocus)
                    {
                        pp.OnFocus = true;
                        // Slides by the SideShow offset without changing active state; since the
                        // slide is relative, the panel returns to its start only when SideClose is
                        // the opposite side, for example LEFT to show and RIGHT to close.
                        MoveController.GetMoveController().MoveSide(pp.SideShow, pp.gameObject);
                    }
                    break;
                }
                // Any other AnimationType falls back to the Display behaviour.
                default:
                {
                    if (!panel.GetComponent<Animation>().isPlaying && !pp.OnFocus)
                    {
                        pp.OnFocus = true;
                        DisplayController.GetDisplayController()
                            .DisplayPanel(pp.Blackout, pp.BackgroundColor, pp.gameObject);
                    }
                    break;
                }
            }
        }

        /// <summary>
        ///     Close panel use animation and paramenat from class PanelParams
        /// </summary>
        /// <param name="panel">which panel for animate</param>
        public void Close(GameObject panel)
        {
            NoislyController.Initiates.Play("Click");
            var pp = panel.GetComponent<PanelMovingParams>();
            switch (pp.AnimationType)
            {
                case PanelMovingParams.AnimationShowingType.Display:
                {
                    // Mirror of Show: acts only on a focused panel that is not animating, and
                    // clears OnFocus before the visual change.
                    if (!panel.GetComponent<Animation>().isPlaying && pp.OnFocus)
                    {
                        pp.OnFocus = false;
                        DisplayController.GetDisplayController()
                            .ClosePanel(pp.Blackout, pp.BackgroundColor, pp.gameObject);
                    }
                    break;
                }
                case PanelMovingParams.AnimationShowingType.Manifestation:
                {
                    if (!panel.GetComponent<Animation>().isPlaying && pp.OnFocus)
                    {
                        pp.OnFocus = false;
                        // With Blackout set, closing multiplies the Image color by (1, 1, 1, 0),
                        // keeping its RGB and zeroing its alpha, then deactivates the panel.
                        ManifestationController.GetManifestationController()
                            .ClosePanel(pp.Blackout, pp.BackgroundColor, pp.gameObject);
                    }
                    break;
                }
                case PanelMovingParams.AnimationShowingType.Moving:
                {
                    if (!panel.GetComponent<Animation>().isPlaying && pp.OnFocus)
                    {
                        pp.OnFocus = false;
                        // Slides by the SideClose offset from wherever the panel stands now,
                        // leaving it active.
                        MoveController.GetMoveController().MoveSide(pp.SideClose, pp.gameObject);
                    }
                    break;
                }
                default:
                {
                    if (!panel.GetComponent<Animation>().isPlaying && pp.OnFocus)
                    {
                        pp.OnFocus = false;
                        DisplayController.GetDisplayController()
                            .ClosePanel(pp.Blackout, pp.BackgroundColor, pp.gameObject);
                    }
                    break;
                }
            }
        }
    }
}
