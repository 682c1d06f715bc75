#region

using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.Core.InternalControllers
{
    /// <summary>
    /// Same behaviour as DisplayController: shows or hides a panel at once and optionally tints its
    /// Image.
    /// </summary>
    public class ManifestationController
    {
        /// <summary>
        /// private initiates for singleton realising
        /// </summary>
        private static ManifestationController _initiates = new ManifestationController();

        /// <summary>
        /// Default constructor
        /// </summary>
        public ManifestationController()
        {
            // The static initializer creates the instance first, so this assignment only runs for
            // that first construction.
            if ( _initiates == null)
            {
                _initiates = this;
            }
        }

        #region properties

        /// <summary>
        /// Properties for ManifestationController singleton
        /// </summary>
        public static ManifestationController Initiates
        {
            get { return _initiates; }
            set { _initiates = value; }
        }

        #endregion

        /// <summary>
        /// Return ManifestationController singleton
        /// </summary>
        /// <returns></returns>
        public static ManifestationController GetManifestationController()
        {
            return _initiates;
        }

        /// <summary>
        /// Just for show some panel
        /// </summary>
        /// <param name="background">Sholud background be darken?</param>
        /// <param name="backgroundColor">The color for blackout when (background= true)</param>
        /// <param name="panel">Panel which manifestation on focus now?</param>
        public void DisplayPanel(bool background, Color backgroundColor, GameObject panel)
        {
            if (background)
            {
                Image img = panel.GetComponent<Image>();
                if (img == null)
                {
                    // A missing Image is added so that backgroundColor has somewhere to go; it
                    // stays on the panel afterwards.
                    img = (Image) panel.AddComponent(typeof (Image));
                }

                img.color = backgroundColor;
            }
           panel.SetActive(true);
        }

        /// <summary>
        /// Just for close some panel
        /// </summary>
        /// <param name="background">Sholud background be darken?</param>
        /// <param name="backgroundColor">The color for blackout when (background= true)</param>
        /// <param name="panel">Panel which manifestation on focus now?</param>
        public void ClosePanel(bool background, Color backgroundColor, GameObject panel)
        {
            if (background)
            {
                Image img = panel.GetComponent<Image>();

                if (img != null)
                {
                    // Alpha becomes 0 while RGB is kept, so the next DisplayPanel with a blackout
                    // has to set the colour again.
                    img.color = img.color * new Color(1, 1, 1, 0);
                }
            }
            panel.SetActive(false);
        }
    }
}
