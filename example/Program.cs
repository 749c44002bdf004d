using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;

namespace BC
{
    /// <summary>
    /// Does the owning program's part: sets vals, draws a glossy button and its hover variant,
    /// puts a caption on the normal one, and prints the files it wrote.
    /// </summary>
    class Program
    {
        static void Main()
        {
            vals.buttonName = "example";
            vals.shape = "Rounded Corners Rectangle";
            vals.width = 160;
            vals.height = 48;

            vals.hovmod = false;
            FormLayout.drawVista(10, LinearGradientMode.Vertical);
            vals.hovmod = true;
            FormLayout.drawVista(10, LinearGradientMode.Horizontal);
            vals.hovmod = false;

            string folder = Path.GetDirectoryName(Application.StartupPath);
            string path = Path.Combine(folder, vals.buttonName + ".png");
            Bitmap captioned;
            using (Image img = FormLayout.DrawText("Click me", FormLayout.FontDropDown(FontFamily.GenericSansSerif.Name), Color.White, Color.Gold, LinearGradientMode.Vertical))
            {
                captioned = new Bitmap(img);
            }
            captioned.Save(path);
            captioned.Dispose();

            Console.WriteLine(path);
            Console.WriteLine(Path.Combine(folder, vals.buttonName + "_hov.png"));
        }
    }
}
