/*
 * Builds a static web photo gallery in a chosen folder on a worker thread, while this small dialog
 * shows the progress. When the dialog is first shown it asks before overwriting an existing
 * index.html, then starts one of two export methods. The full export writes a thumbnail and a
 * resized JPEG for each photo, an optional photos.zip, the style sheet, the highslide folder and
 * the page. The other export writes only the style sheet, the highslide folder and a page that
 * links to the same image names. Worker progress goes through UpdateStatus, which runs on the UI
 * thread and closes the dialog when progress reaches its maximum.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using System.Drawing.Drawing2D;
using System.Threading;
using CustomControls;
using ICSharpCode.SharpZipLib.Zip;
using System.Reflection;

namespace PhotoGalleryMaker
{
    public partial class ExportDialog : Form
    {        
        /// <summary>
        /// Target folder; every output path is built by appending a backslash and a name to it.
        /// </summary>
        string directoryPath;
        /// <summary>
        /// Each item's Tag holds the source file path, and its Text becomes the caption.
        /// </summary>
        List<ListViewItem> imageList;
        int thumbnailHeight;
        /// <summary>
        /// Height in pixels of the large copies; the constructor always replaces the 600 default.
        /// </summary>
        int imageHeight = 600;
        string title;
        /// <summary>
        /// Suffix that picks res\mainstyle{colorScheme}.css; when no such file exists,
        /// res\mainstyle.css is copied instead.
        /// </summary>
        string colorScheme;
        /// <summary>
        /// True runs ExportPageComplete; false runs ExportPageNoImages.
        /// </summary>
        bool exportFullPage;
        ZipExportType zipExportType;
        /// <summary>
        /// Null until ExportDialog_Shown starts a worker; CloseDialog and ExportDialog_FormClosing
        /// check it before aborting.
        /// </summary>
        Thread exportThread;
        /// <summary>
        /// Chooses between Highslide popup markup and plain thumbnail blocks in WriteIndexHtml.
        /// </summary>
        bool useHighSlide;

        /// <summary>
        /// Only stores the settings; no work starts until the Shown event. InitializeComponent runs
        /// first so the caption set next overrides the designer's text.
        /// </summary>
        public ExportDialog(string title, string directoryPath, List<ListViewItem> imageList, int thumbnailHeight, int imageHeight, string colorScheme, bool useHighSlide, bool exportFullPage, ZipExportType zipExportType)
        {            
            InitializeComponent();
            Text = "Exporting \"" + title + "\"";
            this.title = title;
            this.exportFullPage = exportFullPage;
            this.zipExportType = zipExportType;
            this.colorScheme = colorScheme;
            this.directoryPath = directoryPath;
            this.imageList = imageList;
            this.thumbnailHeight = thumbnailHeight;
            this.useHighSlide = useHighSlide;
            this.imageHeight = imageHeight;
        }

        /// <summary>
        /// Matches UpdateStatus so that the method can queue a call to itself on the UI thread.
        /// </summary>
        delegate void UpdateStatusDelegate(string value, int progressMin, int progressMax, int progress);

        /// <summary>
        /// Any thread may call this. Off the UI thread it uses BeginInvoke, which returns at once,
        /// so the worker keeps going while updates run in call order. With 3 images the maximum is
        /// 7, so the final "Done!" call passes 7 and the dialog closes itself.
        /// </summary>
        private void UpdateStatus(string text, int progressMin, int progressMax, int progress)
        {
            if (this.InvokeRequired)
            {
                UpdateStatusDelegate del = new UpdateStatusDelegate(UpdateStatus);
                this.BeginInvoke(del, text, progressMin, progressMax, progress);
            }
            else
            {
                lblInfo.Text = text;
                this.pgbProgress.Minimum = progressMin;
                this.pgbProgress.Maximum = progressMax;
                // ProgressBar rejects a Value outside Minimum..Maximum, so callers set both bounds
                // on every call.
                this.pgbProgress.Value = progress;
                if (progress == progressMax)
                {
                    CloseDialog();
                }
            }
        }

        /// <summary>
        /// This runs once, when the form first appears, so the question is shown over a visible
        /// dialog. Answering No reports "Canceled" and closes without starting a thread, so
        /// exportThread stays null.
        /// </summary>
        private void ExportDialog_Shown(object sender, EventArgs e)
        {
            if (File.Exists(directoryPath + "\\index.html") && MessageBox.Show(this, "It looks like you've already got a page here.  Are you sure you want to overwrite it?", "Confirm", MessageBoxButtons.YesNo) == DialogResult.No)
            {
                UpdateStatus("Canceled", 0, 100, 0);
                Close();
                return;
            }
            // Whichever method runs, it ends by calling UpdateStatus with progress equal to its
            // maximum, which closes this dialog.
            if (exportFullPage)
            {
                exportThread = new Thread(new ThreadStart(ExportPageComplete));
            }
            else
            {
                exportThread = new Thread(new ThreadStart(ExportPageNoImages));
            }
            exportThread.Start();
        }

        #region Image export utilities
        /// <summary>
        /// Writes img as a JPEG at the given quality, from 0 to 100. The bytes are JPEG whatever
        /// extension path carries. It disposes img afterwards, so callers pass a Bitmap they no
        /// longer need.
        /// </summary>
        private void saveJpeg(string path, Bitmap img, long quality)
        {
            // Encoder parameter for image quality 
            EncoderParameter qualityParam = 
                new EncoderParameter(Encoder.Quality, quality);
            // Jpeg image codec 
            ImageCodecInfo jpegCodec = this.getEncoderInfo("image/jpeg"); 
            
            // If no JPEG encoder is installed, nothing is written.
            if(jpegCodec == null) 
                return; 
            
            // The encoder gets one parameter: the quality.
            EncoderParameters encoderParams = new EncoderParameters(1); 
            encoderParams.Param[0] = qualityParam; 
            // Image.Save goes to the native GDI+, which takes the platform's own separator.
            img.Save(path.Replace('\\', Path.DirectorySeparatorChar), jpegCodec, encoderParams);
            img.Dispose();
        }

        /// <summary>
        /// Searches the installed GDI+ encoders in order and returns the first whose MIME type
        /// matches exactly, or null if none match.
        /// </summary>
        private ImageCodecInfo getEncoderInfo(string mimeType) 
        {          
            // Get image codecs for all image formats 
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageEncoders(); 
            
            // Find the correct image codec 
            for(int i=0; i<codecs.Length; i++) 
                if(codecs[i].MimeType == mimeType) 
                    return codecs[i];
            return null; 
        }

        /// <summary>
        /// For a 1600x1200 photo at height 100: the height is over 100, so the height is 100 and the
        /// width is floor(100 * 1.333) = 133. A photo shorter than imgHeight keeps its size. An
        /// unreadable file yields a blank 4:3 thumbnail, as in ResizeImage.
        /// </summary>
        public Image GetThumbnail(string fileName, int imgHeight)
        {
            int imgWidth;
            Image img;
            try
            {
                img = Image.FromFile(fileName);
            }
            catch
            {
                // At height 100 the placeholder is 133x100, because 100 * 4 / 3 is integer
                // division.
                img = new Bitmap(imgHeight * 4 / 3, imgHeight);
            }
            imgHeight = (img.Height > imgHeight ? imgHeight : img.Height);
            double aspectRatio = (double)img.Width / img.Height;
            imgWidth = (int)Math.Floor(imgHeight * aspectRatio);
            // The abort callback is null and the callback data is a zero IntPtr.
            Image thumb = img.GetThumbnailImage(imgWidth, imgHeight, null, new IntPtr());
            // Disposing the source releases the file; the returned thumbnail is a separate image
            // that the caller owns.
            img.Dispose();
            return thumb;
        }

        /// <summary>
        /// Returns a new bitmap that the caller owns. Its height is the smaller of imgHeight and
        /// the source height, and its width follows the aspect ratio, truncated. A 1200x800 photo
        /// at 600 gives aspect 1.5 and an output of 900x600. Passing -1 keeps the source size.
        /// </summary>
        public Image ResizeImage(string fileName, int imgHeight)
        {
            Bitmap img;
            try 
            {
                img = new Bitmap(fileName);
            } 
            catch 
            {
                // An unreadable file gets the same blank 4:3 placeholder as in GetThumbnail.
                img = new Bitmap(imgHeight * 4 / 3, imgHeight);
            }
            int imgWidth;
            if (imgHeight == -1)
            {
                imgHeight = img.Height;
                imgWidth = img.Width;
            }
            else
            {
                imgHeight = (img.Height > imgHeight ? imgHeight : img.Height);
                double aspectRatio = (double)img.Width / img.Height;
                imgWidth = (int)(imgHeight * aspectRatio);
            }
            // The output is 24-bit RGB, as the JPEG encoding keeps no alpha.
            Bitmap output = new Bitmap(imgWidth, imgHeight, PixelFormat.Format24bppRgb);
            Graphics g = Graphics.FromImage(output);
            // High-quality bicubic resampling and compositing give smoother downscaled photos.
            g.PixelOffsetMode = PixelOffsetMode.None;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.DrawImage(img, 0, 0, imgWidth, imgHeight);
            // Disposing the source bitmap releases its lock on fileName.
            g.Dispose();
            img.Dispose();
            return output;
        }
        #endregion

        #region Directory copy
        /// <summary>
        /// Rejects null paths, then hands DirectoryInfo objects to the overload below.
        /// </summary>
        public static void CopyAllFiles(string sourceDirectory, string targetDirectory, bool recursive) 
        {
            // Check preconditions
            if (sourceDirectory == null)
                throw new ArgumentNullException("sourceDirectory");
            if (targetDirectory == null)
                throw new ArgumentNullException("targetDirectory");

            // Copy
            CopyAllFiles(new DirectoryInfo(sourceDirectory), new DirectoryInfo(targetDirectory), recursive);
        }

        /// <summary>
        /// Copies every file in source into target, overwriting files of the same name and creating
        /// target if needed. With recursive set, each child folder is copied into a folder of the
        /// same name under target.
        /// </summary>
        public static void CopyAllFiles(DirectoryInfo source, DirectoryInfo target, bool recursive) 
        {
            // Check preconditions
            if (source == null)
                throw new ArgumentNullException("source");
            if (target == null)
                throw new ArgumentNullException("target");
            // Only a missing top-level source throws; missing child folders cannot occur, since
            // they come from GetDirectories.
            if (!source.Exists)
                throw new DirectoryNotFoundException("Source directory not found: " + source.FullName);
            if (!target.Exists)
                target.Create();

            // Copy all the files of the current directory                        
            foreach (FileInfo sourceFileInfo in source.GetFiles())
                sourceFileInfo.CopyTo(Path.Combine(target.FullName, sourceFileInfo.Name), true);
            
            // Handle recursion if requested
            if (!recursive)
                return;

            // Process all the child directories            
            foreach (DirectoryInfo sourceChildDirectory in source.GetDirectories()) {
                // A failure inside any child folder is ignored, and copying goes on with the next
                // one.
                try
                {
                    CopyAllFiles(sourceChildDirectory, new DirectoryInfo(Path.Combine(target.FullName, sourceChildDirectory.Name)), recursive);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        /// <summary>
        /// Creates or overwrites the page at indexPath. The head refers to
        /// index.files/mainstyle.css and highslide/ by relative paths, so the page only works
        /// beside those folders, which the export methods copy first.
        /// </summary>
        private void WriteIndexHtml(string indexPath, List<ImageInfo> imgPaths)
        {
            StreamWriter sw_index = File.CreateText(indexPath);
            sw_index.Write(
              "<html>"+
              "\n<head>"+
              "\n<title>"+title+"</title>"+
              "\n\n<meta http-equiv=\"content-type\" content=\"text/html; charset=ISO-8859-1\">\n");
            sw_index.Write("<link rel=\"stylesheet\" href=\"index.files/mainstyle.css\" type=\"text/css\"/>");
            sw_index.Write("<link rel=\"stylesheet\" href=\"highslide/highslide.css\" type=\"text/css\"/>\n");
            sw_index.Write("<script type=\"text/javascript\" src=\"highslide/highslide-with-gallery.js\"></script>\n");
            sw_index.Write("\n<script type=\"text/javascript\">"+
    "\nhs.graphicsDir = 'highslide/graphics/';"+
    "\nhs.align = 'center';"+
    "\nhs.transitions = ['expand', 'crossfade'];"+
    "\nhs.marginLeft = 100;"+
    "\nhs.marginRight = 100;"+
    "\nhs.marginTop = 100;"+
    "\nhs.marginBottom = 100;"+
	  "\nhs.numberPosition = \"caption\";"+
	  "\nhs.lang.number = \"Image %1 of %2\";"+
	  "\nhs.outlineType = 'glossy-dark';"+
	  "\nhs.wrapperClassName = 'dark';"+
	  "\nhs.fadeInOut = true;"+
	  "\nhs.dimmingOpacity = 0.75;"+
	"\n\n// Add the controlbar"+
	"\nif (hs.addSlideshow) hs.addSlideshow({"+
	"\n//slideshowGroup: 'group1',"+
	"\n\tinterval: 3000,"+
	"\n\trepeat: true,"+
	"\n\tuseControls: true,"+
	"\n\tfixedControls: 'fit',"+
	"\n\toverlayOptions: {"+
	"\n\t\topacity: .6,"+
	"\n\t\tposition: 'bottom center',"+
	"\n\t\thideOnMouseOut: true"+
	"\t}"+
	"\n});"+
"\n</script>\n"+
"\n</head>\n\n<body>\n"+"<div class=\"banner\">\n\t");
            // The download link points at photos.zip, which ExportPageComplete creates when a zip
            // type other than ZIP_NONE is chosen.
            if (zipExportType != ZipExportType.ZIP_NONE)
            {
                sw_index.Write(title + " | <a href=\"photos.zip\">download all photos</a> |\n</div>");
            }
            else
            {
                sw_index.Write(title + "\n</div>");
            }
            sw_index.Write("\n<div class=\"weblink\">\n\tCreated using Photo Gallery Maker " + Assembly.GetExecutingAssembly().GetName().Version.ToString().Substring(0,3) + ", ");
            sw_index.Write("\n\t\t<a style=\"color:white\" href=\"http://www.photogallery.example\">www.photogallery.example</a>\n</div>\n\n");
            sw_index.Write("<div class=\"highslide-gallery\">\n\n");
            foreach (ImageInfo info in imgPaths)
            {
                // Highslide markup: the thumbnail links to the large image and opens it with
                // hs.expand, the highslide-caption div supplies the popup caption, and a paragraph
                // under the thumbnail repeats the caption.
                if (useHighSlide)
                {
                    sw_index.WriteLine("<div class=\"thumbtext\">\n    <div class=\"thumb\">");
                    sw_index.WriteLine("	<a href=\"" + info.fullSizeImgPath + "\" class=\"highslide\" onclick=\"return hs.expand(this)\">");
                    sw_index.WriteLine("		<img class=\"imgThumb\" src=\"" + info.htmlPath + "\" alt=\"Highslide JS\"/>");
                    sw_index.WriteLine("	</a>");
                    sw_index.WriteLine("		<div class=\"highslide-caption\">\n			" + info.caption + "\n		</div>");
                    sw_index.WriteLine("	</div>");
                    // Captions longer than 40 characters are cut to 37 characters plus "...", so a
                    // 45-character caption shows as 40 characters.
                    if (info.caption.Length > 40)
                    {
                        sw_index.WriteLine("	<p class=\"textformat\">" + info.caption.Substring(0, 37) + "...</p>\n</div>\n");
                    }
                    else
                    {
                        sw_index.WriteLine("	<p class=\"textformat\">" + info.caption + "</p>\n</div>\n");
                    }
                }
                else
                {
                    // Plain markup has the thumbnail and caption only, with no link to the large
                    // image.
                    sw_index.WriteLine("<div class=\"thumb\">");
                    sw_index.WriteLine("<img class=\"imgThumb\" src=\"" + info.htmlPath + "\"/>");
                    sw_index.WriteLine("<br>" + info.caption);
                    sw_index.WriteLine("</div>");
                }
            }
            sw_index.WriteLine("\n</div>\n\n</body>\n</html>");
            // Flushing and closing write the buffered text and release the file.
            sw_index.Flush();
            sw_index.Close();
        }

        /// <summary>
        /// Follows the same steps as ExportPageComplete but writes no image files and no zip. It
        /// only computes the image paths and writes the page, so it relies on files left by an
        /// earlier export.
        /// </summary>
        void ExportPageNoImages()
        {
            int progressMin = 0;
            // Two steps per image plus one for the HTML: 5 images give a maximum of 11. This
            // matches ExportPageComplete, so both bars move alike.
            int progressMax = imageList.Count * 2 + 1;
            int progressAmount = 0;
            string executableDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            UpdateStatus("Creating directories...", progressMin, progressMax, progressAmount);
            if (File.Exists(executableDirectory + "\\res\\mainstyle" + colorScheme + ".css"))
            {
                File.Copy(executableDirectory + "\\res\\mainstyle" + colorScheme + ".css", directoryPath + "\\index.files\\mainstyle.css", true);
            }
            else
            {
                File.Copy(executableDirectory + "\\res\\mainstyle.css", directoryPath + "\\index.files\\mainstyle.css", true);
            }
            // The page's scripts and styles load from this copied highslide folder.
            CopyAllFiles(executableDirectory + "\\res\\highslide", directoryPath + "\\highslide", true);
            List<ImageInfo> imgPaths = new List<ImageInfo>();
            UpdateStatus("Processing images...", progressMin, progressMax, progressAmount);            
            foreach (ListViewItem item in imageList)
            {                
                // ToString on the Tag yields the source path.
                string file = item.Tag.ToString();
                string fileName = Path.GetFileNameWithoutExtension(file);
                string ext = Path.GetExtension(file);
                UpdateStatus("Processing images... " + fileName + ext, progressMin, progressMax, progressAmount);
                progressAmount++;
                progressAmount++;
                ImageInfo info = new ImageInfo();
                // Page links use forward slashes and the names fileName_thumb and fileName_image
                // with the source extension, matching the files ExportPageComplete writes.
                info.htmlPath = "index.files/" + fileName + "_thumb" + ext;
                info.fullSizeImgPath = "index.files/" + fileName + "_image" + ext;
                info.caption = item.Text;
                imgPaths.Add(info);
                // Sleeping for one millisecond yields the processor to the UI thread between
                // images.
                Thread.Sleep(1);
            }            
            UpdateStatus("Generating HTML...", progressMin, progressMax, progressAmount);
            WriteIndexHtml(directoryPath + "\\index.html", imgPaths);
            UpdateStatus("Done!", progressMin, progressMax, progressMax);
        }
        
        /// <summary>
        /// Runs on the worker thread. It copies the style sheet and highslide folder, writes both
        /// image sizes for each photo, optionally builds photos.zip, and then writes index.html.
        /// </summary>
        void ExportPageComplete()
        {
            // Creates index.files, if missing, before the style sheet is copied into it.
            Directory.CreateDirectory(directoryPath + "\\index.files");
            int progressMin = 0;
            int progressMax = imageList.Count * 2 + 1;
            int progressAmount = 0;
            string executableDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            UpdateStatus("Creating directories...", progressMin, progressMax, progressAmount);
            if (File.Exists(executableDirectory + "\\res\\mainstyle" + colorScheme + ".css"))
            {
                File.Copy(executableDirectory + "\\res\\mainstyle" + colorScheme + ".css", directoryPath + "\\index.files\\mainstyle.css", true);
            }
            else
            {
                File.Copy(executableDirectory + "\\res\\mainstyle.css", directoryPath + "\\index.files\\mainstyle.css", true);
            }
            CopyAllFiles(executableDirectory + "\\res\\highslide", directoryPath + "\\highslide", true);
            List<ImageInfo> imgPaths = new List<ImageInfo>();            
            UpdateStatus("Processing images...", progressMin, progressMax, progressAmount);
            foreach (ListViewItem item in imageList)
            {                
                string file = item.Tag.ToString();
                string fileName = Path.GetFileNameWithoutExtension(file);
                string ext = Path.GetExtension(file);
                UpdateStatus("Processing images... " + fileName + ext, progressMin, progressMax, progressAmount);
                // saveJpeg disposes whatever it is given, so it gets a new Bitmap copy while this
                // method disposes the original thumbnail. Thumbnails are saved at quality 50.
                Image img_thumb = GetThumbnail(file, thumbnailHeight);
                saveJpeg(directoryPath + "\\index.files\\" + fileName + "_thumb" + ext, new Bitmap(img_thumb), 50);                
                img_thumb.Dispose();
                progressAmount++;
                // Large copies are limited to imageHeight and saved at quality 40.
                Image img = ResizeImage(file, imageHeight);
                saveJpeg(directoryPath + "\\index.files\\" + fileName + "_image" + ext, new Bitmap(img), 40);
                img.Dispose();
                progressAmount++;
                ImageInfo info = new ImageInfo();
                // Kept so the ZIP_SOURCE_IMAGES branch can add the original file.
                info.sourceImagePath = file;
                info.htmlPath = "index.files/" + fileName + "_thumb" + ext;
                info.fullSizeImgPath = "index.files/" + fileName + "_image" + ext;
                info.caption = item.Text;
                imgPaths.Add(info);
                Thread.Sleep(1);
            }
            if (zipExportType != ZipExportType.ZIP_NONE)
            {
                // Additions between BeginUpdate and CommitUpdate are batched, and SharpZipLib
                // writes them to the new archive on commit.
                ZipFile zip = ZipFile.Create(directoryPath + "\\photos.zip");
                zip.BeginUpdate();
                foreach (ImageInfo info in imgPaths)
                {
                    if (zipExportType == ZipExportType.ZIP_SOURCE_IMAGES && File.Exists(info.sourceImagePath))
                    {
                        // The string "index.files\\" has the same length (12) as the
                        // "index.files/" prefix, so "index.files/a_image.jpg" becomes
                        // "a_image.jpg". Source images are stored under their web file names; a
                        // source that is gone is left out.
                        zip.Add(info.sourceImagePath, info.fullSizeImgPath.Substring("index.files\\".Length));
                    }
                    else if (zipExportType == ZipExportType.ZIP_WEB_IMAGES)
                    {
                        // Adds the resized copy written earlier in this method, under the same
                        // short name.
                        zip.Add(directoryPath + "\\" + info.fullSizeImgPath, info.fullSizeImgPath.Substring("index.files\\".Length));
                    }
                }
                // Writes the queued entries, and Close then releases photos.zip before the page is
                // generated.
                zip.CommitUpdate();
                zip.Close();
            }
            // The page is written last, after all images and the zip exist.
            UpdateStatus("Generating HTML...", progressMin, progressMax, progressAmount);
            WriteIndexHtml(directoryPath + "\\index.html", imgPaths);
            UpdateStatus("Done!", progressMin, progressMax, progressMax);
        }

        /// <summary>
        /// The Cancel button stops any running export and closes the dialog.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseDialog();
        }

        /// <summary>
        /// Aborts a live worker, then closes the form. UpdateStatus also calls this at the end of
        /// an export.
        /// </summary>
        private void CloseDialog()
        {
            if (exportThread != null && exportThread.IsAlive)
            {
                exportThread.Abort();
            }
            this.Close();
        }

        /// <summary>
        /// Covers closing by the window's close button, which goes through neither Cancel nor
        /// CloseDialog.
        /// </summary>
        private void ExportDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (exportThread != null && exportThread.IsAlive)
            {
                exportThread.Abort();
            }
        }

        /// <summary>
        /// ZIP_NONE makes no archive, ZIP_SOURCE_IMAGES zips the original files, and ZIP_WEB_IMAGES
        /// zips the resized copies.
        /// </summary>
        public enum ZipExportType
        {
            ZIP_NONE,
            ZIP_SOURCE_IMAGES,
            ZIP_WEB_IMAGES
        };
    }
}
