/*
 * Slides UI panels with the legacy Animation component by building a two-curve clip at run time
 * from the panel's current anchored position and an offset. MoveSide turns a side into an offset
 * of W or H, and MoveToShow uses the offset back to anchored zero. Both hand the offset to
 * moveAnim, which replaces the panel's single "moveSide" clip and plays it. W and H start at 2560
 * and 1600, and PanelsManager.Start overwrites them from its reference object.
 */
#region

using UnityEngine;

#endregion

namespace Assets.Scripts.Core.InternalControllers
{
    public class MoveController
    {
        /// <summary>
        ///     See name
        /// </summary>
        public int W = 2560;

        /// <summary>
        ///     See name
        /// </summary>
        public int H = 1600;

        /// <summary>
        ///     private initiates for singleton realising
        /// </summary>
        private static MoveController _initiates = new MoveController();

        /// <summary>
        ///     Default constructor
        /// </summary>
        public MoveController()
        {
            if (_initiates == null)
            {
                _initiates = this;
            }
        }

        #region properties

        /// <summary>
        ///     Properties for MoveController singleton
        /// </summary>
        public static MoveController Initiates
        {
            get { return _initiates; }
            set { _initiates = value; }
        }

        #endregion

        /// <summary>
        ///     Return MoveController singleton
        /// </summary>
        /// <returns></returns>
        public static MoveController GetMoveController()
        {
            return _initiates;
        }
        
        /// <summary>
        ///     Use this for open(close) panel.
        ///     Using animation
        /// </summary>
        /// <param name="side">Enum side for animation type</param>
        /// <param name="panel">Panel for moving</param>
        public void MoveSide(CONSTANTS.SIDE side, GameObject panel)
        {
            // LEFT gives (-W, 0), RIGHT gives (W, 0), UP gives (0, H) and DOWN gives (0, -H); the
            // move is relative to where the panel is now.
            var vector = Vector2.zero;
            switch (side)
            {
                case CONSTANTS.SIDE.LEFT:
                    {
                        vector.x = -W;
                        break;
                    }
                case CONSTANTS.SIDE.RIGHT:
                    {
                        vector.x = W;
                        break;
                    }
                case CONSTANTS.SIDE.UP:
                    {
                        vector.y = H;
                        break;
                    }
                case CONSTANTS.SIDE.DOWN:
                    {
                        vector.y = -H;
                        break;
                    }
            }


            moveAnim(vector, panel);
        }

        /// <summary>
        ///     This method move vector back.
        /// </summary>
        /// <param name="side"></param>
        /// <param name="panel"></param>
        public void MoveToShow(CONSTANTS.SIDE side, GameObject panel)
        {
            // Negating the current position makes start plus offset equal zero, so the panel
            // returns to anchored (0, 0); for example, a panel at (2560, 0) gets the offset
            // (-2560, 0).
            Vector2 vector = -panel.GetComponent<RectTransform>().anchoredPosition;
            moveAnim(vector, panel);
        }

        /// <summary>
        /// Private method for animation realisation
        /// </summary>
        /// <param name="movVector2"></param>
        /// <param name="panel"></param>
        private void moveAnim(Vector2 movVector2, GameObject panel)
        {
            // A panel that is already animating ignores the request, so a second click during a
            // slide is lost rather than queued.
            if (panel.GetComponent<Animation>().isPlaying)
            {
                return;
            }

            // Only one clip named moveSide exists at a time; the old one is removed so AddClip can
            // reuse the name.
            if (panel.GetComponent<Animation>().GetClip("moveSide") != null)
            {
                panel.GetComponent<Animation>().RemoveClip("moveSide");
            }
            Vector2 previousPos = panel.GetComponent<RectTransform>().anchoredPosition;

            var dataStart = new[] {previousPos.x, previousPos.y};
            var dataEnd = new[] {movVector2.x, movVector2.y};
            AnimationCurve[] animationCurves = new AnimationCurve[2];
            for (int i = 0; i < animationCurves.Length; i++)
            {
                // Keys per axis for start s and offset d are: time 0 at s, 0.6 at s + d + d/25
                // (overshoot), 1 at s + d - d/50 (pull back) and 1.4 at s + d. With s = 0 and d =
                // 2560 the values are 0, 2662.4, 2508.8 and 2560.
                animationCurves[i] = AnimationCurve.Linear(0, dataStart[i], 0.6f, dataStart[i] + dataEnd[i] + dataEnd[i]/25);
                animationCurves[i].AddKey(1, dataStart[i] + dataEnd[i] - dataEnd[i]/50);
                animationCurves[i].AddKey(1.4f, dataStart[i] + dataEnd[i]);
            }
            var animationClip = new AnimationClip();
            // The empty path binds both curves to the panel's own Transform, on localPosition x
            // and y.
            animationClip.SetCurve(string.Empty, typeof (Transform), "localPosition.x", animationCurves[0]);
            animationClip.SetCurve(string.Empty, typeof (Transform), "localPosition.y", animationCurves[1]);
            panel.GetComponent<Animation>().AddClip(animationClip, "moveSide");

            panel.GetComponent<Animation>().Play("moveSide");
        }
    }
}
