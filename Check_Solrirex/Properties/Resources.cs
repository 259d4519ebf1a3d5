/*
 * Exposes the images embedded in the assembly's Resources set as typed Bitmap properties. Every
 * property goes through one ResourceManager that is created on the first image read and reused
 * after that. GetObject returns null for a name the set lacks, and the cast then yields a null
 * Bitmap.
 */
namespace Check_Solrirex.Properties
{
    using System.Drawing;
    using System.Resources;

    /// <summary>
    /// The images of Resources.resx by name, as the designer files read them.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    // The base name must match the full name of the embedded resource set in this
                    // assembly, or the first GetObject call throws
                    // MissingManifestResourceException.
                    resourceMan = new ResourceManager("Check_Solrirex.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap emsend1 { get { return (Bitmap)ResourceManager.GetObject("emsend1"); } }
        internal static Bitmap stopservice { get { return (Bitmap)ResourceManager.GetObject("stopservice"); } }
        internal static Bitmap startservice { get { return (Bitmap)ResourceManager.GetObject("startservice"); } }
        internal static Bitmap settingn { get { return (Bitmap)ResourceManager.GetObject("settingn"); } }
        internal static Bitmap delete1 { get { return (Bitmap)ResourceManager.GetObject("delete1"); } }
        internal static Bitmap edit { get { return (Bitmap)ResourceManager.GetObject("edit"); } }
        internal static Bitmap add { get { return (Bitmap)ResourceManager.GetObject("add"); } }
        /// <summary>
        /// A C# identifier cannot start with a digit, so the property name gets a leading
        /// underscore while the lookup key keeps the digit.
        /// </summary>
        internal static Bitmap _07_plus_512 { get { return (Bitmap)ResourceManager.GetObject("07_plus_512"); } }
        internal static Bitmap _07_minus_256 { get { return (Bitmap)ResourceManager.GetObject("07_minus_256"); } }
        internal static Bitmap pass { get { return (Bitmap)ResourceManager.GetObject("pass"); } }
        internal static Bitmap ok_mini { get { return (Bitmap)ResourceManager.GetObject("ok_mini"); } }
    }
}
