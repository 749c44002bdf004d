/*
 * Exercises FormLayout through the same static vals settings the owning program uses: each test
 * sets vals with Set, calls one drawing, filter or caption method, then reads pixels back from the
 * PNG in the parent folder of the program's startup folder. Because vals is static and every test
 * writes the same bctest file names, parallel test runs are turned off for the assembly, and
 * Dispose deletes the files after each test. Load copies the file into memory before decoding, so
 * no Bitmap holds the file open while later calls overwrite it or Dispose deletes it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BC
{
    /// <summary>
    /// One test a job of FormLayout, called as the owning program does: set vals, call the
    /// method, read the PNG it wrote in the folder above the running program's folder.
    /// </summary>
    public class FormLayoutTests : IDisposable
    {
        static readonly string Folder = Path.GetDirectoryName(Application.StartupPath);

        static string Output(string name)
        {
            return Path.Combine(Folder, name);
        }

        /// <summary>
        /// Only these five fields are reset here; endre, vistamod, leftrotated and rightrotated
        /// keep whatever an earlier test left, so any test that depends on them sets them itself.
        /// The fixed stem "bctest" gives bctest.png for the normal file and bctest_hov.png for the
        /// hover file.
        /// </summary>
        static void Set(string shape, int width, int height, bool hover = false)
        {
            vals.buttonName = "bctest";
            vals.shape = shape;
            vals.width = width;
            vals.height = height;
            vals.hovmod = hover;
        }

        /// <summary>
        /// Reads a PNG without keeping its file open.
        /// </summary>
        static Bitmap Load(string name)
        {
            // ReadAllBytes closes the file before the Bitmap is built from the in-memory copy.
            using (var stream = new MemoryStream(File.ReadAllBytes(Output(name))))
            {
                return new Bitmap(stream);
            }
        }

        static Color Pixel(string name, int x, int y)
        {
            using (Bitmap bmp = Load(name))
            {
                return bmp.GetPixel(x, y);
            }
        }

        /// <summary>
        /// Each of A, R, G and B may differ by at most within, which absorbs rounding from
        /// gradients and antialiasing. For example, an expected (255,128,0,0) against an actual
        /// (255,126,0,0) passes with the default 3.
        /// </summary>
        static void Near(Color expected, Color actual, int within = 3)
        {
            Assert.True(Math.Abs(expected.A - actual.A) <= within && Math.Abs(expected.R - actual.R) <= within
                && Math.Abs(expected.G - actual.G) <= within && Math.Abs(expected.B - actual.B) <= within,
                "expected " + expected + ", got " + actual);
        }

        /// <summary>
        /// xUnit runs this after each test, and File.Delete does nothing for a missing file, so the
        /// list can name files that a given test never wrote.
        /// </summary>
        public void Dispose()
        {
            foreach (string name in new[] { "bctest.png", "bctest_hov.png", "bctest2.png", "bctest_hov2.png" })
            {
                File.Delete(Output(name));
            }
        }

        [Fact]
        public void SilverShapeFillsTheRoundedOutlineOnClear()
        {
            Set("Rounded Corners Rectangle", 60, 40);
            FormLayout.getshape(8);
            using (Bitmap bmp = Load("bctest.png"))
            {
                Assert.Equal(new Size(60, 40), bmp.Size);
                // The corner pixel lies outside the rounded outline and stays fully transparent,
                // while (10,10) is inside and must be a fairly opaque grey with equal channels.
                Assert.Equal(0, bmp.GetPixel(0, 0).A);
                Color inside = bmp.GetPixel(10, 10);
                Assert.True(inside.A > 150 && inside.R == inside.G && inside.G == inside.B, inside.ToString());
                Assert.True(bmp.GetPixel(50, 30).A < inside.A);
            }
        }

        [Fact]
        public void LinearGradientRunsFromStartToEndAlongEndre()
        {
            Set("Rectangle", 60, 40);
            // With a horizontal endre the first colour shows at the left edge and the second at
            // the right, sampled on the middle row at x 1 and 57.
            vals.endre = LinearGradientMode.Horizontal;
            FormLayout.getgradientbg(Color.Red, Color.Blue, 0);
            Color left = Pixel("bctest.png", 1, 20), right = Pixel("bctest.png", 57, 20);
            Assert.True(left.R > 200 && left.B < 50, left.ToString());
            Assert.True(right.B > 200 && right.R < 50, right.ToString());
        }

        [Fact]
        public void RadialGradientHasCentreInTheMiddleAndEdgeAtTheEdge()
        {
            Set("Rectangle", 60, 40);
            FormLayout.inoutgradient(Color.Red, Color.Blue, 0, 30);
            // The centre (30,20) comes out near the second colour and the left edge near the
            // first, so the radial fill runs from the edge inward.
            Near(Color.Blue, Pixel("bctest.png", 30, 20), 12);
            Color edge = Pixel("bctest.png", 0, 20);
            Assert.True(edge.R > 200 && edge.B < 50, edge.ToString());
        }

        [Fact]
        public void SingleColourFillsTheTrianglePointingRight()
        {
            Set("Triangle", 60, 40);
            FormLayout.getsinglecolor(Color.Green, 0);
            // A right-pointing triangle covers the full height at the left and narrows toward its
            // tip, so (50,20) is filled while (50,3) lies outside.
            Near(Color.Green, Pixel("bctest.png", 2, 20));
            Near(Color.Green, Pixel("bctest.png", 50, 20));
            Assert.Equal(0, Pixel("bctest.png", 50, 3).A);
        }

        [Fact]
        public void GlossyButtonHasLightUpperAndDarkLowerBandInsideOutlines()
        {
            Set("Rectangle", 60, 40);
            FormLayout.drawVista(0, LinearGradientMode.Vertical);
            // Rows 5 and 18 fall in the light upper band and row 22 in the dark lower one, so the
            // split lies near half of the 40-pixel height. Column 0 is the dark outer outline and
            // column 2 a grey inner outline with R equal to B.
            Assert.True(Pixel("bctest.png", 30, 5).R > 120);
            Assert.True(Pixel("bctest.png", 30, 18).R > 60);
            Assert.True(Pixel("bctest.png", 30, 22).R < 20);
            Color outer = Pixel("bctest.png", 0, 30), inner = Pixel("bctest.png", 2, 30);
            Assert.True(outer.R < 40, outer.ToString());
            Assert.True(inner.R > 90 && inner.R < 140 && inner.R == inner.B, inner.ToString());
        }

        [Fact]
        public void SymmetricBandsAreDarkOnBothSidesAndLightBetween()
        {
            Set("Ellipse", 60, 40);
            vals.vistamod = LinearGradientMode.Vertical;
            FormLayout.hamburgerss(4, 0);
            // With vistamod vertical, rows 7 and 33 sit in the dark bands on either side and row
            // 13 in the light band between them.
            Assert.True(Pixel("bctest.png", 30, 7).R < 30);
            Assert.True(Pixel("bctest.png", 30, 13).R > 150);
            Assert.True(Pixel("bctest.png", 30, 33).R < 30);
        }

        [Fact]
        public void HoverVariantWritesTheHovFileAndLeavesTheNormalOne()
        {
            Set("Rectangle", 30, 20);
            FormLayout.getsinglecolor(Color.Red, 0);
            // Turning hovmod on sends the second fill to bctest_hov.png and leaves the red
            // bctest.png as it was.
            vals.hovmod = true;
            FormLayout.getsinglecolor(Color.Blue, 0);
            Near(Color.Red, Pixel("bctest.png", 5, 5));
            Near(Color.Blue, Pixel("bctest_hov.png", 5, 5));
        }

        [Fact]
        public void RecolourAppliesThePercentagesToTheSavedFile()
        {
            Set("Rectangle", 30, 20);
            FormLayout.getsinglecolor(Color.Black, 0);
            FormLayout.vistacolor(100, 50, 0, 0);
            // A black fill recoloured with the second value at 50 comes back as opaque red near
            // 128, which is half of 255 rounded within the tolerance of 3.
            Near(Color.FromArgb(255, 128, 0, 0), Pixel("bctest.png", 5, 5));
        }

        [Fact]
        public void RotateTurnsTheSavedFileByTheNetQuarterTurns()
        {
            Set("Triangle", 60, 40);
            FormLayout.getsinglecolor(Color.Green, 0);
            // Three left turns and two right turns net to one quarter turn left, so the
            // right-pointing triangle ends up pointing up, while the saved size stays 60 by 40.
            vals.leftrotated = 3;
            vals.rightrotated = 2;
            FormLayout.getrotated();
            using (Bitmap bmp = Load("bctest.png"))
            {
                Assert.Equal(new Size(60, 40), bmp.Size);
                Assert.True(bmp.GetPixel(30, 2).A > 0, "the tip points up");
                Assert.True(bmp.GetPixel(2, 37).A > 0);
                Assert.Equal(0, bmp.GetPixel(55, 20).A);
            }
        }

        [Fact]
        public void FiltersConvertTheImageInPlace()
        {
            Set("Rectangle", 3, 1);
            Func<Image, string, Image>[] filters = { FormLayout.getgrayscale, FormLayout.getsepia };
            // For (200,100,50) the grey 124 equals 0.3·200 + 0.59·100 + 0.11·50 = 124.5, and the
            // sepia red 165 equals 0.393·200 + 0.769·100 + 0.189·50 ≈ 164.95, both within the
            // tolerance of 2.
            Color[] expected = { Color.FromArgb(124, 124, 124), Color.FromArgb(165, 147, 114) };
            for (int i = 0; i < filters.Length; i++)
            {
                using (var bmp = new Bitmap(3, 1))
                {
                    bmp.SetPixel(0, 0, Color.FromArgb(200, 100, 50));
                    // Assert.Same requires each filter to return the very Bitmap it was given,
                    // changed in place.
                    Assert.Same(bmp, filters[i](bmp, null));
                    Near(expected[i], bmp.GetPixel(0, 0), 2);
                }
            }
            using (var bmp = new Bitmap(3, 1))
            {
                bmp.SetPixel(0, 0, Color.Black);
                bmp.SetPixel(1, 0, Color.White);
                bmp.SetPixel(2, 0, Color.FromArgb(200, 100, 50));
                Assert.Same(bmp, FormLayout.getinvert(bmp, null));
                Near(Color.White, bmp.GetPixel(0, 0), 1);
                Near(Color.Black, bmp.GetPixel(1, 0), 1);
                // Inversion subtracts each channel from 255, so (200,100,50) becomes (55,155,205).
                Near(Color.FromArgb(55, 155, 205), bmp.GetPixel(2, 0), 1);
            }
        }

        [Fact]
        public void CaptionDrawsTheTextOnTheSavedImage()
        {
            Set("Rectangle", 80, 30);
            FormLayout.getsinglecolor(Color.White, 0);
            using (Font font = FormLayout.FontDropDown(FontFamily.GenericSansSerif.Name))
            using (var img = (Bitmap)FormLayout.DrawText("HHHH", font, Color.Black, Color.Black, LinearGradientMode.Horizontal))
            {
                // The corner keeps the white background, and at least one pixel between x 20 and
                // 59 on the middle row must be dark text.
                Near(Color.White, img.GetPixel(3, 3));
                bool dark = false;
                for (int x = 20; x < 60; x++)
                {
                    dark |= img.GetPixel(x, 15).R < 100;
                }
                Assert.True(dark, "no text in the middle row");
            }
        }

        [Fact]
        public void ReflectionAddsTheFadedBottomBelowTheImage()
        {
            using (var source = new Bitmap(50, 40))
            using (Graphics g = Graphics.FromImage(source))
            {
                g.Clear(Color.Blue);
                g.FillRectangle(Brushes.Red, 0, 30, 50, 10);
                using (var img = (Bitmap)FormLayout.DrawReflection(source, Color.Black, 128))
                {
                    // With 128 the 40-row source grows by 20 rows; row 40 starts with the mirrored
                    // red stripe and row 59 fades to nearly black.
                    Assert.Equal(new Size(50, 60), img.Size);
                    Near(Color.Blue, img.GetPixel(25, 5));
                    Color first = img.GetPixel(25, 40);
                    Assert.True(first.R > 100 && first.B < 30, "the reflection starts with " + first);
                    Near(Color.Black, img.GetPixel(25, 59), 10);
                }
                using (var img = (Bitmap)FormLayout.DrawReflection(source, Color.Black, 0))
                {
                    // With 0 no rows are added and the red bottom stripe is still the last row.
                    Assert.Equal(new Size(50, 40), img.Size);
                    Near(Color.Red, img.GetPixel(25, 39));
                }
            }
        }

        [Fact]
        public void WatermarkGoesOnTheNormalFileOnly()
        {
            // The hover file is drawn first so that both files exist before Shareware runs; only
            // the normal file may gain white pixels on the middle row.
            Set("Rectangle", 100, 30, true);
            FormLayout.getsinglecolor(Color.Black, 0);
            vals.hovmod = false;
            FormLayout.getsinglecolor(Color.Black, 0);
            FormLayout.Shareware();
            Func<string, int> whiteInMiddleRow = name =>
            {
                int count = 0;
                using (Bitmap bmp = Load(name))
                {
                    for (int x = 0; x < 98; x++)
                    {
                        count += bmp.GetPixel(x, 15).R > 200 ? 1 : 0;
                    }
                }
                return count;
            };
            Assert.True(whiteInMiddleRow("bctest.png") > 0);
            Assert.Equal(0, whiteInMiddleRow("bctest_hov.png"));
        }

        [Fact]
        public void DropdownFontIsTheFamilyAtNinePoints()
        {
            string family = FontFamily.GenericSansSerif.Name;
            using (Font font = FormLayout.FontDropDown(family))
            {
                // The dropdown font keeps the requested family and is always 9 points.
                Assert.Equal(9f, font.Size);
                Assert.Equal(family, font.FontFamily.Name);
            }
        }

        [Fact]
        public void ErrorPathsWriteNothingAndThrowNothing()
        {
            Set("Ellipse", 0, 40);
            // A zero width makes getshape write no file and throw nothing; vistacolor and
            // getrotated then find no file and must neither throw nor create one.
            FormLayout.getshape(0);
            Assert.False(File.Exists(Output("bctest.png")));
            FormLayout.vistacolor(100, 50, 50, 50);
            FormLayout.getrotated();
            Assert.False(File.Exists(Output("bctest.png")));
        }
    }
}
