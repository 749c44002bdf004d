using System.Drawing.Drawing2D;

namespace BC
{
    /// <summary>
    /// The settings of the button being drawn, shared by every draw method of FormLayout. The
    /// owning program sets them before it calls a method.
    /// </summary>
    class vals
    {
        /// <summary>
        /// The PNG's file name stem.
        /// </summary>
        public static string buttonName;

        /// <summary>
        /// When set, the draw methods write the "_hov" file instead of the normal one.
        /// </summary>
        public static bool hovmod;

        /// <summary>
        /// "Rectangle", "Ellipse", "Triangle" or "Rounded Corners Rectangle".
        /// </summary>
        public static string shape;

        /// <summary>
        /// The button's width in pixels.
        /// </summary>
        public static int width;

        /// <summary>
        /// The button's height in pixels.
        /// </summary>
        public static int height;

        /// <summary>
        /// The direction of getgradientbg's gradient.
        /// </summary>
        public static LinearGradientMode endre;

        /// <summary>
        /// The direction of hamburgerss's bands.
        /// </summary>
        public static LinearGradientMode vistamod;

        /// <summary>
        /// Quarter turns to the left that getrotated nets out against rightrotated.
        /// </summary>
        public static int leftrotated;

        /// <summary>
        /// Quarter turns to the right that getrotated nets out against leftrotated.
        /// </summary>
        public static int rightrotated;
    }
}
