/*
 * Holds an image's caption and its source, full-size and HTML page paths, all starting as empty
 * strings.
 */
using System.Windows.Forms;
using CustomControls;
using System.Timers;
using ICSharpCode.SharpZipLib.Zip;
using System.Drawing.Imaging;

namespace PhotoGalleryMaker
{
	internal class ImageInfo
	{
		public string htmlPath = "";
		public string caption = "";
		public string fullSizeImgPath = "";
		public string sourceImagePath = "";
	}
}
