/*
 * Runs whole gallery exports through ExportDialog, by way of Helpers.Export, and checks the files
 * left in a fresh gallery folder. Each test makes its source photos as solid-colour JPEGs, exports
 * them with a thumbnail height of 100 and an image height of 600, then reads back picture sizes,
 * the stylesheet, the Highslide files, the zip and the markup of index.html. Helpers.Export always
 * passes the title "Trip" and answers the overwrite question with Yes unless a test says
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace PhotoGalleryMaker.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own empty photo
        /// and gallery folders.
        /// </summary>
        private readonly string photos = Helpers.NewFolder();
        private readonly string gallery = Helpers.NewFolder();
        /// <summary>
        /// Holds the stylesheets the export copies from, so the tests compare the written
        /// stylesheet byte for byte with these files.
        /// </summary>
        private readonly string res = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "res");
        /// <summary>
        /// At about fifty characters it is long enough to be cut on the thumbnail label: the page
        /// shows its first 37 characters plus "...", which makes 40, while the Highslide caption
        /// keeps the whole text.
        /// </summary>
        private const string LongCaption = "A caption that runs on for more than forty characters";

        private List<ListViewItem> TwoPhotos()
        {
            // One landscape photo at 4:3 and one portrait photo at 3:4, so scaling is checked in
            // both directions.
            return new List<ListViewItem>
            {
                Helpers.Item(Helpers.MakePhoto(photos, "land.jpg", 1600, 1200, Color.Red), "Land"),
                Helpers.Item(Helpers.MakePhoto(photos, "port.jpg", 480, 640, Color.Blue), LongCaption),
            };
        }

        private string GalleryFile(string name)
        {
            return Path.Combine(gallery, name);
        }

        private Size SizeOf(string name)
        {
            // Disposing the image frees the file, so later tests can delete or overwrite it; every
            // written picture must also be a JPEG.
            using (Image image = Image.FromFile(GalleryFile(Path.Combine("index.files", name))))
            {
                Assert.Equal(ImageFormat.Jpeg.Guid, image.RawFormat.Guid);
                return image.Size;
            }
        }

        [Fact]
        public void FullExport_WritesThumbnailsImagesStylesheetHighslideAndPage_InListOrder()
        {
            List<ListViewItem> items = TwoPhotos();
            items.Add(Helpers.Item(Helpers.MakePhoto(photos, "wide.jpg", 1000, 500, Color.Green), "Wide"));
            items.Add(Helpers.Item(Helpers.MakePhoto(photos, "tiny.jpg", 80, 200, Color.Green), "Tiny"));
            string broken = Path.Combine(photos, "broken.jpg");
            File.WriteAllText(broken, "not a photo");
            items.Add(Helpers.Item(broken, "Broken"));

            string title = Helpers.Export(gallery, items, 100, 600, "Dark", true, true, ExportDialog.ZipExportType.ZIP_NONE);

            Assert.Equal("Exporting \"Trip\"", title);
            // Pictures are scaled to a height, with width = source width × height ÷ source height,
            // truncated: 1600 × 100 ÷ 1200 = 133.3 gives 133, and 480 × 600 ÷ 640 = 450.
            Assert.Equal(new Size(133, 100), SizeOf("land_thumb.jpg"));
            Assert.Equal(new Size(800, 600), SizeOf("land_image.jpg"));
            Assert.Equal(new Size(75, 100), SizeOf("port_thumb.jpg"));
            Assert.Equal(new Size(450, 600), SizeOf("port_image.jpg"));
            // Images shorter than 600 keep their own size, while thumbnails are still brought to a
            // height of 100: the tiny photo, at 80 × 200, gets a 40 × 100 thumbnail.
            Assert.Equal(new Size(1000, 500), SizeOf("wide_image.jpg"));
            Assert.Equal(new Size(40, 100), SizeOf("tiny_thumb.jpg"));
            Assert.Equal(new Size(80, 200), SizeOf("tiny_image.jpg"));
            // An unreadable photo gets blank 4:3 pictures, and the export goes on.
            Assert.Equal(new Size(133, 100), SizeOf("broken_thumb.jpg"));
            Assert.Equal(new Size(800, 600), SizeOf("broken_image.jpg"));
            // "Dark" has no stylesheet of its own, so the default one is taken.
            Assert.Equal(File.ReadAllText(Path.Combine(res, "mainstyle.css")), File.ReadAllText(GalleryFile("index.files/mainstyle.css")));
            Assert.True(File.Exists(GalleryFile("highslide/highslide-with-gallery.js")));
            Assert.True(File.Exists(GalleryFile("highslide/highslide.css")));
            Assert.False(File.Exists(GalleryFile("photos.zip")));

            string html = File.ReadAllText(GalleryFile("index.html"));
            Assert.Contains("<title>Trip</title>", html);
            Assert.DoesNotContain("download all photos", html);
            string[] order = { "land", "port", "wide", "tiny", "broken" };
            // Finds each photo's Highslide link in the page; no -1 means every photo is linked,
            // and ascending positions mean the page follows the order of the list.
            int[] positions = order.Select(name => html.IndexOf("href=\"index.files/" + name + "_image.jpg\" class=\"highslide\" onclick=\"return hs.expand(this)\"")).ToArray();
            Assert.DoesNotContain(-1, positions);
            Assert.Equal(positions.OrderBy(p => p), positions);
            Assert.Contains("src=\"index.files/tiny_thumb.jpg\"", html);
            Assert.Contains("<p class=\"textformat\">Land</p>", html);
            Assert.Contains("<div class=\"highslide-caption\">\n\t\t\t" + LongCaption + "\n", html);
            Assert.Contains("<p class=\"textformat\">" + LongCaption.Substring(0, 37) + "...</p>", html);
        }

        [Fact]
        public void ZipChoices_SourceImagesAndWebImages_AreZippedUnderTheWebNames_WithTheLink()
        {
            List<ListViewItem> items = TwoPhotos();
            // A photo deleted after it was added is left out of the zip of the sources.
            List<ListViewItem> withGone = items.Concat(new[] { Helpers.Item(Path.Combine(photos, "gone.jpg"), "Gone") }).ToList();
            Helpers.Export(gallery, withGone, 100, 600, "Dark", true, true, ExportDialog.ZipExportType.ZIP_SOURCE_IMAGES);
            // The zip of the sources holds the original bytes of each photo, but under the web
            // image names.
            AssertZip(items.Select(item => (string)item.Tag).ToArray());

            // Removing the first run's page and zip makes the next check depend only on what the
            // second export writes.
            File.Delete(GalleryFile("index.html"));
            File.Delete(GalleryFile("photos.zip"));
            Helpers.Export(gallery, items, 100, 600, "Dark", true, true, ExportDialog.ZipExportType.ZIP_WEB_IMAGES);
            AssertZip(GalleryFile("index.files/land_image.jpg"), GalleryFile("index.files/port_image.jpg"));
        }

        private void AssertZip(params string[] contents)
        {
            Assert.Contains("| <a href=\"photos.zip\">download all photos</a> |", File.ReadAllText(GalleryFile("index.html")));
            using (ZipFile zip = new ZipFile(GalleryFile("photos.zip")))
            {
                // The entries come in list order, and both zip choices give them the same names.
                Assert.Equal(new[] { "land_image.jpg", "port_image.jpg" }, zip.Cast<ZipEntry>().Select(entry => entry.Name));
                for (int i = 0; i < contents.Length; i++)
                {
                    using (MemoryStream entry = new MemoryStream())
                    {
                        // Entry i is compared with contents[i], so the paths must be given in the
                        // same order as the entries.
                        zip.GetInputStream(zip[i]).CopyTo(entry);
                        Assert.Equal(File.ReadAllBytes(contents[i]), entry.ToArray());
                    }
                }
            }
        }

        [Fact]
        public void PageOnlyExport_RewritesPageStylesheetAndHighslide_AndWritesNoImage()
        {
            List<ListViewItem> items = TwoPhotos();
            Helpers.Export(gallery, items, 100, 600, "Dark", true, true, ExportDialog.ZipExportType.ZIP_NONE);
            string[] images = Directory.GetFiles(GalleryFile("index.files"), "*.jpg");
            // The write times show later whether any existing picture was written again.
            DateTime[] written = images.Select(File.GetLastWriteTimeUtc).ToArray();
            Directory.Delete(GalleryFile("highslide"), true);
            items.Add(Helpers.Item(Helpers.MakePhoto(photos, "new.jpg", 300, 200, Color.Green), "New"));

            // Turning off Highslide and image export still rewrites the page and the stylesheet,
            // and the Highslide folder comes back even though it is not used.
            Helpers.Export(gallery, items, 100, 600, "Light", false, false, ExportDialog.ZipExportType.ZIP_NONE);

            Assert.Equal(images, Directory.GetFiles(GalleryFile("index.files"), "*.jpg"));
            Assert.Equal(written, images.Select(File.GetLastWriteTimeUtc).ToArray());
            Assert.Equal(File.ReadAllText(Path.Combine(res, "mainstyleLight.css")), File.ReadAllText(GalleryFile("index.files/mainstyle.css")));
            Assert.True(File.Exists(GalleryFile("highslide/highslide-with-gallery.js")));
            string html = File.ReadAllText(GalleryFile("index.html"));
            Assert.DoesNotContain("hs.expand(this)", html);
            // Without Highslide each thumbnail is a plain img, followed by a line break and the
            // full caption, without the 37 character cut.
            Assert.Contains("<img class=\"imgThumb\" src=\"index.files/port_thumb.jpg\"/>" + Environment.NewLine + "<br>" + LongCaption, html);
            // The page links to the new photo's thumbnail even though the file was never written.
            Assert.Contains("<img class=\"imgThumb\" src=\"index.files/new_thumb.jpg\"/>", html);
        }

        [Fact]
        public void ExistingPage_IsAskedAbout_AndNoLeavesTheFolderAsItWas()
        {
            File.WriteAllText(GalleryFile("index.html"), "old page");

            Helpers.Export(gallery, TwoPhotos(), 100, 600, "Dark", true, true, ExportDialog.ZipExportType.ZIP_WEB_IMAGES, DialogResult.No);

            Assert.Equal("old page", File.ReadAllText(GalleryFile("index.html")));
            // Answering No leaves the folder with only the old page: nothing else is created.
            Assert.Equal(new[] { GalleryFile("index.html") }, Directory.GetFileSystemEntries(gallery));
        }

        [Fact]
        public void CancelOrClosingTheDialog_StopsTheExport_AndWrittenFilesStay()
        {
            // Eight large photos make the export take long enough to be stopped partway through.
            List<ListViewItem> items = Enumerable.Range(0, 8).Select(i => Helpers.Item(Helpers.MakePhoto(photos, "p" + i + ".jpg", 2400, 1800, Color.Red), "P" + i)).ToList();

            Action<ExportDialog>[] stops = { dialog => Helpers.Click(dialog, "Cancel"), dialog => dialog.Close() };
            foreach (Action<ExportDialog> stop in stops)
            {
                Directory.Delete(gallery, true);
                Directory.CreateDirectory(gallery);
                Helpers.Export(gallery, items, 100, 600, "Dark", true, true, ExportDialog.ZipExportType.ZIP_WEB_IMAGES, onTick: dialog =>
                {
                    // The first thumbnail on disk shows the export is in progress, so the stop
                    // comes after some files exist but before the page does.
                    if (File.Exists(GalleryFile("index.files/p0_thumb.jpg")))
                        stop(dialog);
                });
                AssertStopped();
            }
        }

        private void AssertStopped()
        {
            // Counting again after 1.5 s shows that nothing keeps writing once the dialog has been
            // stopped.
            int written = Directory.GetFiles(GalleryFile("index.files")).Length;
            System.Threading.Thread.Sleep(1500);
            Assert.Equal(written, Directory.GetFiles(GalleryFile("index.files")).Length);
            // The stylesheet and the first thumbnail are written before the stop and remain, while
            // the last thumbnail, the page and the zip, which come later, are never created.
            Assert.True(File.Exists(GalleryFile("index.files/mainstyle.css")));
            Assert.True(File.Exists(GalleryFile("index.files/p0_thumb.jpg")));
            Assert.False(File.Exists(GalleryFile("index.files/p7_thumb.jpg")));
            Assert.False(File.Exists(GalleryFile("index.html")));
            Assert.False(File.Exists(GalleryFile("photos.zip")));
        }
    }
}
