/*
 * Serves the licence window's images from this assembly's VelbeVan.Properties.Resources resources:
 * ResourceManager builds one manager on first use, and id_card fetches its bitmap through it by
 * name.
 */
namespace VelbeVan.Properties {
    /// <summary>
    ///   The images of the licence window, from Resources.resx beside this file.
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on the first call and reused by every later one.
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("VelbeVan.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap id_card {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("id_card")));
            }
        }
    }
}
