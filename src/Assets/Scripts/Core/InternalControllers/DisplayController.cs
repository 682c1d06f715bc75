#region


using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.Scripts.Core.InternalControllers
{
    
    /// <summary>
    /// Plain singleton that shows or hides a panel at once, optionally tinting its Image as a
    /// backdrop.
    /// </summary>
    public class DisplayController
    {
        /// <summary>
        ///     private initiates for singleton realising
        /// </summary>
        private static DisplayController _initiates = new DisplayController();

        /// <summary>
        ///     Default constructor
        /// </summary>
        public DisplayController()
        {
            // The static initializer builds the first instance, so later constructions leave
            // Initiates unchanged.
            if (_initiates == null)
            {
                _initiates = this;
            }
        }

        #region properties

        /// <summary>
        ///     Properties for DisplayController singleton
        /// </summary>
        public static DisplayController Initiates
        {
            get { return _initiates; }
            set { _initiates = value; }
        }

        #endregion

        /// <summary>
        ///     Return DisplayController singleton
        /// </summary>
        /// <returns></returns>
        public static DisplayController GetDisplayController()
        {
            return _initiates;
        }

        /// <summary>
        ///     Just for show some panel
        /// </summary>
        /// <param name="background">Sholud background be darken?</param>
        /// <param name="backgroundColor">The color for blackout when (background= true)</param>
        /// <param name="panel">Panel which panel on focus now?</param>
        public void DisplayPanel(bool background, Color backgroundColor, GameObject panel)
        {
            if (background)
            {
                // An Image is added when missing, so a panel shown with a blackout always keeps an
                // Image afterwards.
                var img = panel.GetComponent<Image>();
                if (img == null)
                {
                    img = (Image) panel.AddComponent(typeof (Image));
                }

                img.color = backgroundColor;
            }
            panel.SetActive(true);
        }

        /// <summary>
        ///     Just for close some panel
        /// </summary>
        /// <param name="background">Sholud background be darken?</param>
        /// <param name="backgroundColor">The color for blackout when (background= true)</param>
        /// <param name="panel">Panel which panel on focus now?</param>
        public void ClosePanel(bool background, Color backgroundColor, GameObject panel)
        {
            if (background)
            {
                var img = panel.GetComponent<Image>();

                if (img != null)
                {
                   // Multiplying by (1,1,1,0) keeps the RGB values and sets alpha to 0, so the
                   // tint disappears but the Image stays.
                   img.color*=new Color(1, 1, 1, 0);
                }
            }
            panel.SetActive(false);
        }
    }
}
