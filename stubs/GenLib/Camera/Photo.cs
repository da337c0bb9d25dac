// Stand-in for GenLib's camera photo (GenLib can't be had here).
using System.Drawing;

namespace GenLib.Camera
{
    public class Photo
    {
        public Image Image { get; set; }

        public string Description { get; set; }
    }
}
