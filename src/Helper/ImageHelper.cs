/*
 * Saves an image as a JPEG file at a chosen encoder quality, 70 by default, through the system's
 * JPEG codec.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace WeighbridgeModule.Helper
{
    static class ImageHelper
    {
        public static void SaveJpeg(Image image, string path, int quality = 70)
        {
            // First throws if no JPEG encoder is installed.
            ImageCodecInfo jpeg = ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            {
                // The Quality parameter takes a long, and the value is passed on unchanged.
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)quality);
                image.Save(path, jpeg, parameters);
            }
        }
    }
}
