using System.Drawing;

namespace DRATELOR.Properties
{
    /// <summary>
    /// The program's images: blank placeholder PNGs embedded in the assembly
    /// (src/Properties/*.png, resource names DRATELOR.Properties.&lt;name&gt;.png).
    /// </summary>
    public static class Resources
    {
        private static Bitmap Load(string name)
        {
            // GDI+ reads the image from the stream while the bitmap lives, so the stream stays open.
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("DRATELOR.Properties." + name + ".png"));
        }

        /// <summary>Scroll to the first tab, enabled.</summary>
        public static Bitmap first_en { get { return Load("first_en"); } }

        /// <summary>Scroll to the first tab, disabled.</summary>
        public static Bitmap first_dis { get { return Load("first_dis"); } }

        /// <summary>Scroll to the previous tab, enabled.</summary>
        public static Bitmap prev_en { get { return Load("prev_en"); } }

        /// <summary>Scroll to the previous tab, disabled.</summary>
        public static Bitmap prev_dis { get { return Load("prev_dis"); } }

        /// <summary>Scroll to the next tab, enabled.</summary>
        public static Bitmap next_en { get { return Load("next_en"); } }

        /// <summary>Scroll to the next tab, disabled.</summary>
        public static Bitmap next_dis { get { return Load("next_dis"); } }

        /// <summary>Scroll to the last tab, enabled.</summary>
        public static Bitmap last_en { get { return Load("last_en"); } }

        /// <summary>Scroll to the last tab, disabled.</summary>
        public static Bitmap last_dis { get { return Load("last_dis"); } }
    }
}
