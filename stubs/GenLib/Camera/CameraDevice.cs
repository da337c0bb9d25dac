// Stand-in for GenLib's network camera, which can't be had here: a photo is the newest image file that a person
// puts into the camera's folder (.jpg, .jpeg, .png or .bmp).
using System.Drawing;
using System.IO;
using System.Linq;

namespace GenLib.Camera
{
    public class CameraDevice
    {
        private static readonly string[] Extensions = { ".jpg", ".jpeg", ".png", ".bmp" };

        public CameraDevice(string name, string folder)
        {
            Name = name;
            Folder = folder;
        }

        public string Name { get; private set; }

        public string Folder { get; private set; }

        /// <summary>
        /// The photo taken last; null before the first one.
        /// </summary>
        public Photo LastPhoto { get; private set; }

        /// <summary>
        /// Takes a photo; null when the folder holds no image.
        /// </summary>
        public Photo TakePhoto()
        {
            FileInfo file = Directory.Exists(Folder)
                ? new DirectoryInfo(Folder).EnumerateFiles().Where(e => Extensions.Contains(e.Extension.ToLowerInvariant())).OrderByDescending(e => e.LastWriteTimeUtc).FirstOrDefault()
                : null;
            if (file == null)
                return null;

            using (var image = Image.FromFile(file.FullName))
            {
                LastPhoto = new Photo { Image = new Bitmap(image), Description = string.Format("{0}: {1}", Name, file.Name) };
            }
            return LastPhoto;
        }
    }
}
