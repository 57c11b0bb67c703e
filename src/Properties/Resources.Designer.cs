namespace Chartz.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx. PINTOP16 and PINDWN16 are blank 16x16
    /// placeholders for the pin button's missing art.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Chartz.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap PINDWN16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PINDWN16"); }
        }

        internal static global::System.Drawing.Bitmap PINTOP16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PINTOP16"); }
        }
    }
}
