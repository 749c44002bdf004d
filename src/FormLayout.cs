using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing.Drawing2D;

namespace BC
{
    /// <summary>
    /// Static helpers that render button images for the current settings held in vals and write
    /// them as PNG files next to the application's parent folder. Each draw method picks the plain
    /// file name, or the "_hov" file name when vals.hovmod is set, so a hover variant never
    /// overwrites the normal image.
    /// </summary>
    class FormLayout
    {
        /// <summary>
        /// Gets a Font object that is used for droppdown object.
        /// </summary>
        /// <param name="family">Font family e.g. "Segoe UI"</param>
        /// <returns>Font object</returns>
        public static Font FontDropDown(string family)
        {
            // The dropdown font is always 9 points. If the regular style cannot be built for the
            // given family, the bold style of the same family is tried instead, and any failure
            // there reaches the caller.
            float emSize = 9;
            try
            {
                return new Font(family, emSize, FontStyle.Regular);
            }
            catch (Exception)
            {
                return new Font(family, emSize, FontStyle.Bold);
            }
        }
        /// <summary>
        /// Gets the rounded Corners rectangle GraphicsPath instance.
        /// </summary>
        /// <param name="width">Width of the Figure.</param>
        /// <param name="height">Height of the Figure.</param>
        /// <param name="radius">Corner radius.</param>
        /// <returns>Rounded Corners rectangle GraphicsPath instance.</returns>
        public static GraphicsPath getrounded(int width, int height, int radius)
        {
            // The outline runs clockwise from the top edge, and each corner arc spans a square of
            // side radius * 2. The sides end at width - radius * 2 or height - radius * 2 rather
            // than at width - radius, so the path leaves a straight joining segment up to each arc.
            // For example, width 100, height 40 and radius 5 give a top line from 5 to 90 and an
            // arc box from x 90 to 100. If radius * 2 is larger than width or height, the arcs
            // overlap.
            GraphicsPath g = new GraphicsPath();
            g.AddLine(radius, 0, width - radius * 2, 0);
            g.AddArc(width - radius * 2, 0, radius * 2, radius * 2, 270, 90);
            g.AddLine(width, radius, width, height - radius * 2);
            g.AddArc(width - radius * 2, height - radius * 2, radius * 2, radius * 2, 0, 90);
            g.AddLine(width - radius * 2, height, radius, height);
            g.AddArc(0, height - radius * 2, radius * 2, radius * 2, 90, 90);
            g.AddLine(0, height - radius * 2, 0, radius);
            g.AddArc(0, 0, radius * 2, radius * 2, 180, 90);

            // Closing the figure joins the last arc back to the first line, so FillPath fills one
            // closed region.
            g.CloseFigure();
            return g;
        }




        /// <summary>
        /// Draws the selected shape with a silver-to-transparent diagonal gradient on a transparent
        /// background. An ArgumentException is caught and nothing is written, so a zero or negative
        /// vals.width or vals.height leaves any earlier file in place. Any other exception reaches
        /// the caller.
        /// </summary>
        public static void getshape(int radius)
        {
            try
            {
                string path = "";
                if (!vals.hovmod)
                {
                    // GetDirectoryName(Application.StartupPath) is the parent of the startup
                    // folder, so every file goes one level above the executable's folder.
                    path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
                }
                else
                {
                    path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
                }

                Rectangle myRectangle = new Rectangle(0, 0, vals.width, vals.height);
                Bitmap bmp = new Bitmap(vals.width, vals.height);

                Graphics g = Graphics.FromImage(bmp);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                SolidBrush sb = new SolidBrush(Color.Transparent);
                Point p1 = new Point(0, 0);
                Point p2 = new Point(vals.width, vals.height);
                LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(p1, p2, Color.Silver, Color.Transparent);

                // Clearing to transparent first keeps the parts outside the shape see-through in
                // the saved PNG.
                g.FillRectangle(sb, myRectangle);
                if (vals.shape == "Triangle")
                {
                    // The triangle points right: the left edge is full height and the tip sits at
                    // mid-height on the right edge. height / 2 is integer division, so an odd
                    // height puts the tip one half pixel high.
                    g.FillPolygon(lb, new Point[] { new Point(0, 0), new Point(0, vals.height), new Point(vals.width, vals.height / 2) });
                }
                if (vals.shape == "Ellipse")
                {
                    g.FillEllipse(lb, myRectangle);
                }
                if (vals.shape == "Rectangle")
                {
                    g.FillRectangle(lb, myRectangle);
                }
                if (vals.shape == "Rounded Corners Rectangle")
                {
                    // rad is computed but never used. Convert.ToInt16 throws an OverflowException
                    // above 32767, and that exception is not caught by the handler below.
                    int rad = Convert.ToInt16(radius);

                    GraphicsPath gp1 = getrounded(vals.width, vals.height, radius);
                    g.FillPath(lb, gp1);
                    gp1.Dispose();

                }
                // Saving happens before any disposal, so the bitmap is still valid when it is
                // encoded. An unrecognised shape name saves only the transparent background.
                bmp.Save(path);
                bmp.Dispose();
                g.Dispose();
                lb.Dispose();
                bmp.Dispose();
                sb.Dispose();
            }
            catch (ArgumentException)
            {
            }
        }


        /// <summary>
        /// Fills the shape with a linear gradient from start to end in the direction vals.endre.
        /// The Rectangle case uses a brush sized one pixel smaller, so its right and bottom edges
        /// stay transparent.
        /// </summary>
        public static void getgradientbg(Color start, Color end, int radius)
        {
            Bitmap bmp = new Bitmap(vals.width, vals.height);
            string path = "";

            if (!vals.hovmod)
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
            }

            Rectangle rectangle = new Rectangle(0, 0, vals.width - 1, vals.height - 1);

            // The gradient for the Rectangle case spans width - 1 by height - 1. For example, a
            // 100 x 40 image is filled over 0..98 by 0..38.
            Brush brush = new LinearGradientBrush(rectangle, start, end, vals.endre);

            Graphics g = Graphics.FromImage(bmp);

            Rectangle myRectangle = new Rectangle(0, 0, vals.width, vals.height);

            SolidBrush clearBrush = new SolidBrush(Color.Transparent);
            LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(myRectangle, start, end, vals.endre);

            switch (vals.shape)
            {
                case "Ellipse":
                    // The transparent fill is needed only for shapes that do not cover the whole
                    // bitmap. The Rectangle case skips it.
                    g.FillRectangle(clearBrush, myRectangle);
                    g.FillEllipse(lb, myRectangle);
                    clearBrush.Dispose();
                    lb.Dispose();
                    break;
                case "Rectangle":
                    g.FillRectangle(brush, rectangle);
                    break;
                case "Triangle":
                    {
                        g.FillRectangle(clearBrush, myRectangle);
                        g.FillPolygon(lb, new Point[] { new Point(0, 0), new Point(0, vals.height), new Point(vals.width, vals.height / 2) });

                        clearBrush.Dispose();
                        lb.Dispose();
                        break;
                    }
                case "Rounded Corners Rectangle":
                    {
                        g.FillRectangle(clearBrush, myRectangle);

                        GraphicsPath gp1 = getrounded(vals.width, vals.height, radius);
                        g.FillPath(lb, gp1);
                        gp1.Dispose();

                        break;
                    }
            }
            // Several brushes are disposed again here after some cases already disposed them. GDI+
            // brushes allow repeated Dispose calls.
            bmp.Save(path);
            g.Dispose();
            bmp.Dispose();
            brush.Dispose();
            lb.Dispose();
            clearBrush.Dispose();
        }


        /// <summary>
        /// Draws a radial gradient: the edge colour lies on the bitmap's outer rectangle and the
        /// centre colour at its centre. percent sets the size of the solid centre area.
        /// </summary>
        public static void inoutgradient(Color edge, Color centre, int radius, int percent)
        {
            // Create a bitmap wit specified width and height
            Bitmap bmp = new Bitmap(vals.width, vals.height);
            string path = "";

            if (!vals.hovmod)
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
            }

            Rectangle rct = new Rectangle(0, 0, vals.width, vals.height);

            //define an array of points for the four corners of the rectangle

            Point[] cornerPoints =
                    {
                        new Point (0, 0),
                        new Point(0, rct.Height),
                        new Point(rct.Width, rct.Height),
                        new Point(rct.Width, 0),
                    };
            // The gradient path is the full bitmap rectangle, so shapes smaller than it show only
            // the inner part of the gradient.
            PathGradientBrush pathBrush = new PathGradientBrush(cornerPoints);
            // A single surround colour is applied to every boundary point.
            pathBrush.SurroundColors = new Color[] { edge };
            // FocusScales scales the area filled with CenterColor. For example, percent 30 gives
            // 0.3, so a central area at 30% of the width and height is solid centre and the blend
            // runs from there to the edge. Values are not clamped, so percent must stay within
            // 0..100.
            float focus = percent / 100f;
            pathBrush.FocusScales = new PointF(focus, focus);
            pathBrush.CenterColor = centre;
            // Create graphics object for drawing
            Graphics g = Graphics.FromImage(bmp);

            switch (vals.shape)
            {
                case "Rectangle":
                    g.FillRectangle(pathBrush, rct);
                    break;
                case "Ellipse":
                    g.FillEllipse(pathBrush, rct);
                    break;
                case "Triangle":
                    g.FillPolygon(pathBrush, new Point[] { new Point(0, 0), new Point(0, vals.height), new Point(vals.width, vals.height / 2) });
                    break;
                case "Rounded Corners Rectangle":
                    {
                        GraphicsPath gp1 = getrounded(vals.width, vals.height, radius);
                        g.FillPath(pathBrush, gp1);
                        gp1.Dispose();

                        break;
                    }
            }
            bmp.Save(path);
            bmp.Dispose();
            g.Dispose();
            pathBrush.Dispose();
        }


        /// <summary>
        /// Fills the shape with the single colour given. The bitmap is not cleared, so the pixels
        /// outside the shape stay at a new Bitmap's default.
        /// </summary>
        public static void getsinglecolor(Color color, int radius)
        {
            Bitmap bmp = new Bitmap(vals.width, vals.height);
            string path = "";

            if (!vals.hovmod)
            {

                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            }
            else
            {

                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
            }
            // The Rectangle and Ellipse cases use width - 1 by height - 1, leaving the last column
            // and row unfilled.
            Rectangle rectangle = new Rectangle(0, 0, vals.width - 1, vals.height - 1);

            SolidBrush brush = new SolidBrush(color);

            Graphics g = Graphics.FromImage(bmp);

            switch (vals.shape)
            {
                case "Rectangle":
                    g.FillRectangle(brush, rectangle);
                    break;
                case "Ellipse":
                    g.FillEllipse(brush, rectangle);
                    break;
                case "Triangle":
                    g.FillPolygon(brush, new Point[] { new Point(0, 0), new Point(0, vals.height), new Point(vals.width, vals.height / 2) });
                    break;
                case "Rounded Corners Rectangle":
                    {
                        GraphicsPath gp1 = getrounded(vals.width, vals.height, radius);
                        g.FillPath(brush, gp1);
                        gp1.Dispose();

                        break;
                    }

            }
            bmp.Save(path);
            bmp.Dispose();
            g.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Renders the glossy two-band style. The first half blends from the light colour to the
        /// mid colour, and at position 0.5 it jumps to the dark pair, so a hard line splits the
        /// button along vistamod's direction.
        /// </summary>
        public static void drawVista(int radius, LinearGradientMode vistamod)
        {

            // Figure out the path, and if it is the hover mode.
            string path = "";
            if (!vals.hovmod)
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
            }

            string light = "#b8b9bb";
            string mid = "#4c5054";
            string dark = "#04090f";
            string darker = "#04090e";


            ColorBlend cb = new ColorBlend(4);
            cb.Colors = new Color[]
                 {System.Drawing.ColorTranslator.FromHtml(light),
                  System.Drawing.ColorTranslator.FromHtml(mid),
                  System.Drawing.ColorTranslator.FromHtml(dark),
                  System.Drawing.ColorTranslator.FromHtml(darker)
                 };
            // The duplicated 0.5 position makes the change between the upper and lower bands
            // abrupt instead of blended.
            cb.Positions = new float[] { 0, 0.5f, 0.5f, 1 };

            // Zero offsets make Vistasit draw over the full vals.width by vals.height.
            Image img = Vistasit(radius, cb, vistamod, 0, 0);
            img.Save(path);
            img.Dispose();

        }

        /// <summary>
        /// Builds and returns a bitmap with the shape filled by cb along mod. It draws a black
        /// outline on the edge and a gray inner outline about 2 pixels inside. widthCut is
        /// subtracted from the width and heightCut from the height. The caller owns and must
        /// dispose the returned image.
        /// </summary>
        public static Image Vistasit(
           int radius,
            ColorBlend cb, LinearGradientMode mod, int widthCut, int heightCut)
        {
            Bitmap bmp = new Bitmap(vals.width - widthCut, vals.height - heightCut);

            SolidBrush clearBrush = new SolidBrush(Color.Transparent);
            SolidBrush blackBrush = new SolidBrush(Color.Black);
            SolidBrush grayBrush = new SolidBrush(ColorTranslator.FromHtml("Gray"));
            Pen outerPen = new Pen(blackBrush);
            Pen innerPen = new Pen(grayBrush);

            Rectangle bmp_rect = new Rectangle(0, 0, bmp.Width, bmp.Height);

            string light = "#b8b9bb";
            Graphics g = Graphics.FromImage(bmp);
            // The transparent fill is drawn before SmoothingMode is set. This makes no difference
            // for an axis-aligned full-bitmap rectangle.
            g.FillRectangle(clearBrush, bmp_rect);
            g.SmoothingMode = SmoothingMode.HighQuality;


            Rectangle myRectangle = new Rectangle(0, 0, vals.width - widthCut, vals.height - heightCut);
            LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(myRectangle, ColorTranslator.FromHtml(light), Color.Transparent, mod);
            // InterpolationColors replaces the two colours given to the constructor, so only cb
            // decides the gradient. cb.Positions must start at 0, end at 1 and match the length of
            // cb.Colors.
            lb.InterpolationColors = cb;

            switch (vals.shape)
            {
                case "Rounded Corners Rectangle":
                    GraphicsPath round_rect = getrounded(vals.width - widthCut, vals.height - heightCut, radius);
                    GraphicsPath inner_round_rect = new GraphicsPath();
                    // The inner highlight follows the outer rounded path inset by 2 pixels.
                    // Several of its arc boxes are 2 pixels taller or wider than radius * 2, so the
                    // inset is not uniform.
                    inner_round_rect.AddLine(radius, 2, vals.width - widthCut - radius * 2, 2);
                    inner_round_rect.AddArc(vals.width - widthCut - radius * 2 - 2, 2, radius * 2, radius * 2 + 2, 270, 90);
                    inner_round_rect.AddLine(vals.width - widthCut - 2, radius, vals.width - widthCut - 2, vals.height - heightCut - radius * 2);
                    inner_round_rect.AddArc(vals.width - widthCut - radius * 2 - 2, vals.height - heightCut - radius * 2, radius * 2, radius * 2 - 2, 0, 90);
                    inner_round_rect.AddLine(vals.width - widthCut - radius * 2, vals.height - heightCut - 2, radius, vals.height - heightCut - 2);
                    inner_round_rect.AddArc(2, vals.height - heightCut - radius * 2, radius * 2, radius * 2 - 2, 90, 90);
                    inner_round_rect.AddLine(2, vals.height - heightCut - radius * 2, 2, radius);
                    inner_round_rect.AddArc(2, 2, radius * 2 + 2, radius * 2 + 2, 180, 90);
                    inner_round_rect.CloseFigure();
                    g.FillPath(lb, round_rect);
                    g.DrawPath(outerPen, round_rect);
                    g.DrawPath(innerPen, inner_round_rect);
                    round_rect.Dispose();
                    inner_round_rect.Dispose();
                    break;
                case "Ellipse":
                    // Shrinking the box by one pixel keeps the ellipse's right and bottom edges
                    // inside the bitmap.
                    myRectangle.Height -= 1;
                    myRectangle.Width -= 1;
                    g.FillEllipse(lb,
                                    myRectangle);
                    g.DrawEllipse(outerPen,
                                    0,
                                    0,
                                    vals.width - widthCut - 1,
                                    vals.height - heightCut - 1);
                    g.DrawEllipse(innerPen,
                                    2,
                                    2,
                                    vals.width - widthCut - 4,
                                    vals.height - heightCut - 4);
                    break;
                case "Rectangle":
                    g.FillRectangle(lb,
                                    myRectangle);
                    // This outline's right and bottom edges fall at width and height, one pixel
                    // past the bitmap, so those two sides are clipped.
                    g.DrawRectangle(outerPen,
                                    0,
                                    0,
                                    vals.width - widthCut,
                                    vals.height - heightCut);

                    g.DrawRectangle(innerPen,
                                    2,
                                    2,
                                    vals.width - widthCut - 4,
                                    vals.height - heightCut - 4);
                    break;
                case "Triangle":
                    g.FillPolygon(lb,
                                    new Point[] { new Point(
                                        0,
                                        0), 
                                        new Point(
                                        0,
                                        vals.height - heightCut), 
                                        new Point(
                                        vals.width - widthCut,
                                        (vals.height - heightCut) / 2) 
                                        }
                                    );
                    g.DrawPolygon(outerPen, new Point[] { new Point(
                                     0,
                                      0), new Point(
                                       0,
                                         vals.height - heightCut), new Point(
                                         vals.width - widthCut,
                                           (vals.height - heightCut) / 2) });

                    // The inner triangle is inset by eye: 2 pixels on the left edge and 4 pixels
                    // at the top, bottom and tip.
                    g.DrawPolygon(innerPen,
                                    new Point[] { new Point(
                                                2,
                                                4), new Point(
                                                2,
                                                vals.height - heightCut - 4), new Point(
                                               vals.width - widthCut - 4,
                                               (vals.height - heightCut) / 2) });
                    break;
            }
            g.Dispose();
            lb.Dispose();
            outerPen.Dispose();
            innerPen.Dispose();
            blackBrush.Dispose();
            grayBrush.Dispose();
            clearBrush.Dispose();

            return bmp;
        }

        /// <summary>
        /// Draws a symmetric band gradient: dark edges of thickness 1/s on both sides and the
        /// light-to-mid blend between them. s must be at least 2. At 0 the positions
        /// become infinite or NaN, and at 1 the positions fall out of order. For example, s 4 gives
        /// positions 0, 0.25, 0.25, 0.75, 0.75, 1.
        /// </summary>
        public static void hamburgerss(int s, int radius)
        {
            string path = "";
            if (!vals.hovmod)
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
            }

            string light = "#b8b9bb";
            string mid = "#4c5054";
            string dark = "#04090f";
            string darker = "#04090e";
            // ColorBlend(4) is created with four slots, but the Colors and Positions assignments
            // below replace them with six-element arrays.
            ColorBlend cb = new ColorBlend(4);
            cb.Colors = new Color[]
                 {System.Drawing.ColorTranslator.FromHtml(dark),
                  System.Drawing.ColorTranslator.FromHtml(darker),
                  System.Drawing.ColorTranslator.FromHtml(light),
                  System.Drawing.ColorTranslator.FromHtml(mid),
                  System.Drawing.ColorTranslator.FromHtml(darker),
                  System.Drawing.ColorTranslator.FromHtml(dark)
                 };
            cb.Positions = new float[] { 0, 1f / s, 1f / s, (s - 1) * 1f / s, (s - 1) * 1f / s, 1 };
            Image img = Vistasit(radius, cb, vals.vistamod, 0, 0);
            img.Save(path);
            img.Dispose();
        }


        /// <summary>
        /// Applies a colour matrix to the saved image. red, green and blue are percentages that
        /// become the red, green and blue outputs, and alpha becomes the alpha output. Every
        /// output channel receives the same factor from each of red, green, blue and alpha, so the
        /// result depends on the sum of the source channels. For example, 50 gives 0.5. Any failure
        /// is swallowed and the file stays as it was.
        /// </summary>
        public static void vistacolor(int alpha,
            int red, int green, int blue)
        {
            try
            {

                string path = "";  //Image path string
                string path2 = ""; //Image path2 string

                if (!vals.hovmod)
                {
                    path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
                    path2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + 2 + ".png");
                }
                else
                {
                    path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
                    path2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov" + 2 + ".png");
                }

                float alphaScale = alpha / 100f;
                float redScale = red / 100f;
                float greenScale = green / 100f;
                float blueScale = blue / 100f;


                float[][] ptsArray = new float[][] {
                    new float[] {0f        , 0f          , 0f         , alphaScale , 0f},
                    new float[] {redScale  , greenScale  , blueScale  , alphaScale , 0f},
                    new float[] {redScale  , greenScale  , blueScale  , alphaScale , 0f},
                    new float[] {redScale  , greenScale  , blueScale  , alphaScale , 0f},
                    new float[] {0f        , 0f          , 0f         , 0f         , 0f}
                    };
                System.Drawing.Imaging.ColorMatrix clrMatrix = new System.Drawing.Imaging.ColorMatrix(ptsArray);
                System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
                imgAttributes.SetColorMatrix(clrMatrix);

                // The image is drawn onto itself and saved under a second name. Saving over a file
                // that Image.FromFile still holds open fails in GDI+, so the result goes through
                // path2 and is then copied back onto path.
                Image img = Image.FromFile(path);
                Graphics g = Graphics.FromImage(img);
                g.DrawImage(img, new Rectangle(0, 0, img.Width, img.Height), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imgAttributes);

                img.Save(path2);
                img.Dispose();
                g.Dispose();

                Image img2 = Image.FromFile(path2);
                img2.Save(path);
                img2.Dispose();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Rotates the saved image by the net number of quarter turns, leftrotated minus
        /// rightrotated, in whichever direction is larger. Errors, including a missing file, are
        /// swallowed.
        /// </summary>
        public static void getrotated()
        {
            string path = "";
            string path2 = "";
            if (!vals.hovmod)
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
                path2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + 2 + ".png");
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
                path2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov" + 2 + ".png");
            }
            try
            {
                int total = 0;
                bool left = false;

                if (vals.leftrotated > vals.rightrotated)
                {
                    total = vals.leftrotated - vals.rightrotated;
                    left = true;
                }
                else
                {
                    total = vals.rightrotated - vals.leftrotated;
                    left = false;
                }
                Image img = Image.FromFile(path);
                int scaledWidth = vals.width;
                int scaledHeight = vals.height;

                // An odd number of quarter turns swaps the width and height. Before rotating, the
                // image is rescaled to those swapped sizes so that it comes out at vals.width by
                // vals.height. For example, a 100 x 40 button turned once is scaled to 40 x 100
                // and then rotated back to 100 x 40.
                if (total % 2 != 0)
                {
                    scaledWidth = vals.height;
                    scaledHeight = vals.width;
                }

                Bitmap bmp = new Bitmap(img, scaledWidth, scaledHeight);
                // The source is disposed before saving, which releases the file lock so the result
                // can overwrite path directly.
                img.Dispose();
                if (left)
                {
                    for (int i = 0; i < total; i++)
                    {
                        bmp.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                }
                else
                {
                    for (int i = 0; i < total; i++)
                    {
                        bmp.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                }
                bmp.Save(path);
                bmp.Dispose();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gets a gray scaled Image instance.
        /// </summary>
        /// <param name="original">The original Image instance.</param>
        /// <param name="path">The path where the original image is stored as a string value.</param>
        /// <returns>A gray scaled Image instance.</returns>
        public static Image getgrayscale(Image original, string path)
        {
            // Converts the image in place with luminance weights of 0.3, 0.59 and 0.11 for red,
            // green and blue. It returns the same object it received, and path is not used. The
            // target is vals.width by vals.height, so an image of a different size is stretched.
            Graphics g = Graphics.FromImage(original);

            float[][] ptsArray ={
                    new float[] {0.3f, 0.3f, 0.3f, 0f, 0f},
                    new float[] {0.59f, 0.59f, 0.59f, 0f, 0f},
                    new float[] {0.11f, 0.11f, 0.11f, 0f, 0f},
                    new float[] {0f, 0f, 0f, 1f, 0f},
                    new float[] {0f, 0f, 0f, 0f, 1f}
                    };

            System.Drawing.Imaging.ColorMatrix clrMatrix = new System.Drawing.Imaging.ColorMatrix(ptsArray);
            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
            imgAttributes.SetColorMatrix(clrMatrix);

            g.DrawImage(original, new Rectangle(0, 0, vals.width, vals.height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, imgAttributes);
            g.Dispose();
            return original;
        }


        /// <summary>
        /// Gets a sepia Image instance.
        /// </summary>
        /// <param name="original">The original Image instance.</param>
        /// <param name="path">The path where the original image is stored as a string value.</param>
        /// <returns>A gray sepia Image instance.</returns>
        public static Image getsepia(Image original, string path)
        {
            // Applies the standard sepia weights in place and returns the same instance. Each
            // output channel can go above 1 and is clipped to 255.
            Graphics g = Graphics.FromImage(original);

            float[][] ptsArray ={
                    new float[] {0.393f, 0.349f, 0.272f, 0f, 0f},
                    new float[] {0.769f, 0.686f, 0.534f, 0f, 0f},
                    new float[] {0.189f, 0.168f, 0.131f, 0f, 0f},
                    new float[] {0f, 0f, 0f, 1f, 0f},
                    new float[] {0f, 0f, 0f, 0f, 1f}
                    };

            System.Drawing.Imaging.ColorMatrix clrMatrix = new System.Drawing.Imaging.ColorMatrix(ptsArray);
            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
            imgAttributes.SetColorMatrix(clrMatrix);

            g.DrawImage(original, new Rectangle(0, 0, vals.width, vals.height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, imgAttributes);
            g.Dispose();
            return original;
        }

        /// <summary>
        /// Gets a invert Image instance.
        /// </summary>
        /// <param name="original">The original Image instance.</param>
        /// <param name="path">The path where the original image is stored as a string value.</param>
        /// <returns>A invert Image instance.</returns>
        public static Image getinvert(Image original, string path)
        {
            // Each colour channel is multiplied by -1 and the offset row adds 1, so x becomes
            // 1 - x (255 - x in bytes). Alpha is left unchanged.
            Graphics g = Graphics.FromImage(original);

            System.Drawing.Imaging.ColorMatrix clrMatrix = new System.Drawing.Imaging.ColorMatrix();
            clrMatrix.Matrix00 = clrMatrix.Matrix11 = clrMatrix.Matrix22 = -1.0f;
            clrMatrix.Matrix40 = clrMatrix.Matrix41 = clrMatrix.Matrix42 = 1.0f;

            System.Drawing.Imaging.ImageAttributes imgAttributes = new System.Drawing.Imaging.ImageAttributes();
            imgAttributes.SetColorMatrix(clrMatrix);

            g.DrawImage(original, new Rectangle(0, 0, vals.width, vals.height), 0, 0, original.Width, original.Height, GraphicsUnit.Pixel, imgAttributes);
            g.Dispose();
            return original;
        }



        /// <summary>
        /// Draws text centred on the saved image with a gradient along mod and returns that image.
        /// The file stays open until the caller disposes the result, so the caller must not save it
        /// over path while it is open.
        /// </summary>
        public static Image DrawText(String text, Font font, Color start, Color end, LinearGradientMode mod)
        {
            string path;

            if (!vals.hovmod)
            {
               path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            }
            else
            {
                path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + "_" + "hov.png");
            }

            Image img = Image.FromFile(path);
            Graphics g = Graphics.FromImage(img);

            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            Rectangle myRectangle = new Rectangle(0, 0, img.Width, img.Height);
            var format = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            LinearGradientBrush lb = new System.Drawing.Drawing2D.LinearGradientBrush(myRectangle, start, end, mod);

            g.DrawString(text, font, lb, myRectangle, format);
            g.Dispose();
            lb.Dispose();
            format.Dispose();
            return img;
        }




        public static Image DrawReflection(Image image, Color backgroundColor, int reflectivity)
        {
            // reflectivity is the reflection's height as a fraction of 255 of the image's height.
            // For example, a 40-pixel image at 128 gives 40 + 20 = 60 rows.
            int resultingImageHeight = (int)(image.Height + image.Height * (reflectivity / 255f));

            Image mirroredImage = new Bitmap(image.Width, resultingImageHeight);

            using (Graphics gr = Graphics.FromImage(mirroredImage))
            {
                // fill the background
                gr.Clear(Color.Transparent);

                // copy the source image
                gr.DrawImage(image, new Point(0, 0));

                gr.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // prepare rectangles
                Rectangle r1 = new Rectangle(0, image.Size.Height, image.Size.Width, image.Size.Height);

                // The reflection copies only the bottom part of the source, with the same height
                // as r2. With no rows to reflect, the plain copy is returned.
                int height = image.Height * reflectivity / 255;
                if (height == 0)
                {
                    return mirroredImage;
                }
                Image flip = new Bitmap(image.Width, height);
                using (Graphics gr2 = Graphics.FromImage(flip))
                {
                    // Scaling y by -1 and shifting by flip's height draws the copied rows upside
                    // down, which gives the mirror image.
                    gr2.Transform = new Matrix(1, 0, 0, -1, 0, flip.Height);
                    gr2.DrawImage(
                        image,
                        new Rectangle(0, 0, flip.Width, flip.Height),
                        0,
                        image.Height - flip.Height,
                        flip.Width,
                        flip.Height,
                        GraphicsUnit.Pixel
                        );
                }
                // create a Rectangle from where the reflection shoul untill.
                Rectangle r2 = new Rectangle(r1.X, r1.Y, r1.Width, r1.Height * reflectivity / 255);

                // copy the mirrored portion of the source to the destination image
                gr.DrawImage(flip, r2);
                flip.Dispose();

                // The fade is drawn over the reflection, going from a mostly clear background at
                // the top to the solid background colour at the bottom. reflectivity must be
                // within 0..255, or Color.FromArgb throws.
                LinearGradientBrush brush = new LinearGradientBrush(
                                                        r2,
                                                        Color.FromArgb(255 - reflectivity, backgroundColor),
                                                        backgroundColor,
                                                        90f
                                                        );
                gr.FillRectangle(brush, r2);
                brush.Dispose();
            }
            return mirroredImage;
        }



        /// <summary>
        /// Writes a white "Shareware" watermark in the centre of the normal image only, never the
        /// hover file. It saves through path2 so that the file held open by FromFile is not
        /// overwritten in place.
        /// </summary>
        public static void Shareware()
        {


            string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + ".png");
            string path2 = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.StartupPath), vals.buttonName + 2 + ".png");
            Image img = Image.FromFile(path);
            Graphics g = Graphics.FromImage(img);
            Rectangle myRectangle = new Rectangle(0, 0, vals.width, vals.height);
            var format = new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };
            Font f = new Font(FontFamily.GenericSansSerif, 10);
            SolidBrush br = new SolidBrush(Color.White);
            g.DrawString("Shareware", f, br, myRectangle, format);
            br.Dispose();
            f.Dispose();
            g.Dispose();
            img.Save(path2);
            img.Dispose();


            Image img2 = Image.FromFile(path2);
            img2.Save(path);
            img2.Dispose();
        }
    }
}
