/*
 * Tests ThumbnailView, a list view whose item thumbnails are built on a separate thread while each
 * item first shows a placeholder image. xUnit builds a new instance of this class for each test,
 * so every test gets its own folder, form and view, and Dispose closes them afterwards. Tests add
 * photos made by Helpers and then wait with Helpers.PumpUntil, which reports whether its condition
 * held within the time given. An ImageIndex of 0 means the placeholder and any higher index means
 * a built thumbnail.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace PhotoGalleryMaker.Tests
{
    public class ThumbnailViewTests : IDisposable
    {
        private readonly string folder = Helpers.NewFolder();
        private readonly Form form = new Form();
        private readonly ThumbnailView view = new ThumbnailView();

        /// <summary>
        /// Showing the form gives the view a window, and the other-thread thumbnailing needs one
        /// (see the dialog test below).
        /// </summary>
        public ThumbnailViewTests()
        {
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
        }

        public void Dispose()
        {
            // Disposing the view stops its thumbnail thread.
            form.Dispose();
        }

        /// <summary>
        /// True once no item is left on placeholder index 0; for an empty list All returns true.
        /// </summary>
        private bool AllThumbnailed()
        {
            return view.Items.Cast<ListViewItem>().All(item => item.ImageIndex > 0);
        }

        /// <summary>
        /// Samples the centre pixel because it lies inside the drawn photo whatever border
        /// surrounds it.
        /// </summary>
        private Color ThumbnailCentre(ListViewItem item)
        {
            Bitmap thumb = (Bitmap)view.LargeImageList.Images[item.ImageIndex];
            return thumb.GetPixel(thumb.Width / 2, thumb.Height / 2);
        }

        [Fact]
        public void AddItemsAndAddItem_GetTheirThumbnailsInTheOrderAdded()
        {
            string red = Helpers.MakePhoto(folder, "red.jpg", 400, 300, Color.Red);
            string green = Helpers.MakePhoto(folder, "green.jpg", 300, 400, Color.Lime);
            string blue = Helpers.MakePhoto(folder, "blue.jpg", 200, 200, Color.Blue);

            view.AddItems(new[] { red, green });
            view.AddItem(blue, "Blue sky");
            // Right after adding, every item is still on the placeholder, so no thumbnail was
            // built during the add calls.
            Assert.All(view.Items.Cast<ListViewItem>(), item => Assert.Equal(0, item.ImageIndex));

            Assert.True(Helpers.PumpUntil(AllThumbnailed, 20000));
            // Items added without a caption show their file name, and AddItem's caption replaces
            // it; Tag keeps the full path, and the indices 1, 2, 3 show the thumbnails were
            // appended in the order added.
            Assert.Equal(new[] { "red.jpg", "green.jpg", "Blue sky" }, view.Items.Cast<ListViewItem>().Select(item => item.Text));
            Assert.Equal(new[] { red, green, blue }, view.Items.Cast<ListViewItem>().Select(item => (string)item.Tag));
            Assert.Equal(new[] { 1, 2, 3 }, view.Items.Cast<ListViewItem>().Select(item => item.ImageIndex));
            // Lime is used because Color.Green has only 128 in its green channel, which would fail
            // the test against 200.
            Assert.True(ThumbnailCentre(view.Items[0]).R > 200);
            Assert.True(ThumbnailCentre(view.Items[1]).G > 200);
            Assert.True(ThumbnailCentre(view.Items[2]).B > 200);
        }

        [Fact]
        public void Clear_EmptiesTheList_AndThePlaceholderIsIndexZeroAgain()
        {
            string first = Helpers.MakePhoto(folder, "first.jpg", 120, 90, Color.Red);
            view.AddItems(new[] { first, first });
            Assert.True(Helpers.PumpUntil(AllThumbnailed, 20000));

            view.Clear();
            Assert.Empty(view.Items);

            view.AddItem(Helpers.MakePhoto(folder, "second.jpg", 120, 90, Color.Blue), "Second");
            // After Clear the image list holds only the placeholder again, so the new item starts
            // at 0 and its thumbnail becomes index 1.
            Assert.Equal(0, view.Items[0].ImageIndex);
            Assert.Single(view.LargeImageList.Images);
            Assert.True(Helpers.PumpUntil(AllThumbnailed, 20000));
            Assert.Equal(1, view.Items[0].ImageIndex);
        }

        [Fact]
        public void PauseThumbnailing_HoldsTheQueue_AndResumeLetsItGoOn()
        {
            string photo = Helpers.MakePhoto(folder, "held.jpg", 120, 90, Color.Red);
            view.PauseThumbnailing();
            view.AddItems(new[] { photo, photo });

            // A false result means no item got a thumbnail in 500 ms while paused, and IsLoading
            // stays true with items still waiting.
            Assert.False(Helpers.PumpUntil(() => view.Items.Cast<ListViewItem>().Any(item => item.ImageIndex > 0), 500));
            Assert.True(view.IsLoading);

            view.ResumeThumbnailing();
            Assert.True(Helpers.PumpUntil(AllThumbnailed, 20000));
            // IsLoading is polled with its own timeout rather than asserted as soon as the
            // thumbnails are in.
            Assert.True(Helpers.PumpUntil(() => !view.IsLoading, 5000));
        }

        [Fact]
        public void WithoutAWindow_TheQueueWaits_AndGoesOnWhenTheDialogIsShownAgain()
        {
            // A 5000x3750 photo makes each thumbnail slow to build, leaving the timer time to
            // close the dialog while one is in progress.
            string photo = Helpers.MakePhoto(folder, "queued.jpg", 5000, 3750, Color.Red);
            using (Form dialog = new Form())
            using (ThumbnailView queued = new ThumbnailView())
            using (Timer timer = new Timer())
            {
                dialog.Controls.Add(queued);
                // Its thread does not keep the process alive when a view is never disposed.
                Assert.True(((System.Threading.Thread)typeof(ThumbnailView).GetField("thumbThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(queued)).IsBackground);
                // Items added before the view has a window get no thumbnail from the other thread.
                queued.AddItems(Enumerable.Repeat(photo, 4).ToArray());
                // A count above 1 would mean a real thumbnail besides the placeholder.
                Assert.False(Helpers.PumpUntil(() => queued.LargeImageList.Images.Count > 1, 500));

                // Closing the dialog while the second thumbnail is built must not end the process.
                timer.Interval = 20;
                // Ticks run on the UI thread every 20 ms; once the first thumbnail has landed,
                // setting DialogResult ends ShowDialog.
                timer.Tick += delegate
                {
                    if (queued.LargeImageList.Images.Count > 1)
                        dialog.DialogResult = DialogResult.Cancel;
                };
                timer.Start();
                dialog.ShowDialog();
                // The condition never holds, so this only waits a second; afterwards at least one
                // item must still be on the placeholder, showing the queue did not run to the end
                // while the dialog was closed.
                Helpers.PumpUntil(() => false, 1000);
                Assert.Contains(queued.Items.Cast<ListViewItem>(), item => item.ImageIndex == 0);

                timer.Stop();
                // Showing the dialog again gives the view a window back, so the remaining items
                // get their thumbnails.
                dialog.Show();
                Assert.True(Helpers.PumpUntil(() => queued.Items.Cast<ListViewItem>().All(item => item.ImageIndex > 0), 20000));
            }
        }

        [Fact]
        public void Escape_RaisesEscapePressed_AndOtherKeysDoNot()
        {
            int pressed = 0;
            view.EscapePressed += delegate { pressed++; };

            // 0x100 is WM_KEYDOWN with the virtual key code in wParam, passed straight to
            // PreProcessMessage as the message loop would pass it.
            Message enter = Message.Create(view.Handle, 0x100, new IntPtr((int)Keys.Enter), IntPtr.Zero);
            view.PreProcessMessage(ref enter);
            Assert.Equal(0, pressed);

            Message escape = Message.Create(view.Handle, 0x100, new IntPtr((int)Keys.Escape), IntPtr.Zero);
            view.PreProcessMessage(ref escape);
            Assert.Equal(1, pressed);
        }

        [Fact]
        public void GetThumbnail_NeverEnlarges_CentresAndBorders_AndAnUnreadableFileGivesABlankOne()
        {
            string wide = Helpers.MakePhoto(folder, "wide.jpg", 400, 300, Color.Red);
            string small = Helpers.MakePhoto(folder, "small.jpg", 60, 40, Color.Red);
            string broken = Path.Combine(folder, "broken.jpg");
            File.WriteAllText(broken, "not a photo");

            using (Bitmap thumb = (Bitmap)ThumbnailView.GetThumbnail(wide, 95, 95, Color.Blue))
            {
                Assert.Equal(new Size(95, 95), thumb.Size);
                // The corner takes the border colour passed in.
                Assert.Equal(Color.Blue.ToArgb(), thumb.GetPixel(0, 0).ToArgb());
                // 400x300 is drawn at 95x71, from y = 12: the rows above it stay empty.
                Assert.Equal(0, thumb.GetPixel(47, 6).A);
                Assert.True(thumb.GetPixel(47, 47).R > 200);
            }
            // At 60x40 the photo already fits within 95x95, so it comes back at its own size, with
            // no enlarging and no border.
            using (Image thumb = ThumbnailView.GetThumbnail(small, 95, 95, Color.Blue))
                Assert.Equal(new Size(60, 40), thumb.Size);
            // A file that cannot be read gives a full-size, fully transparent image instead of an
            // exception.
            using (Bitmap thumb = (Bitmap)ThumbnailView.GetThumbnail(broken, 95, 95, Color.Blue))
            {
                Assert.Equal(new Size(95, 95), thumb.Size);
                Assert.Equal(0, thumb.GetPixel(47, 47).A);
            }

            // With a single size, 120 bounds the longer side: 400x300 becomes 120x90, the
            // unreadable file also comes back as 120x90, and the small photo stays at 60x40.
            using (Image thumb = ThumbnailView.GetThumbnail(wide, 120))
                Assert.Equal(new Size(120, 90), thumb.Size);
            using (Image thumb = ThumbnailView.GetThumbnail(small, 120))
                Assert.Equal(new Size(60, 40), thumb.Size);
            using (Image thumb = ThumbnailView.GetThumbnail(broken, 120))
                Assert.Equal(new Size(120, 90), thumb.Size);
        }
    }
}
