using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CustomControls;
using Xunit;

namespace PhotoGalleryMaker.Tests
{
    public class SorterTests
    {
        /// <summary>
        /// Names order a, b, c; setting a write time also stamps the file's change time, so the
        /// creation order is c, a, b and the modification order is c, b, a.
        /// </summary>
        [Fact]
        public void Sorters_OrderTheThumbnailViewByName_CreationAndModification_BothWays()
        {
            string folder = Helpers.NewFolder();
            string[] files = new[] { "a.jpg", "b.jpg", "c.jpg" }.Select(name => Path.Combine(folder, name)).ToArray();
            foreach (string file in files)
                File.WriteAllText(file, "");
            DateTime future = DateTime.Now.AddDays(10);
            int[] writeOrder = { 2, 0, 1 };
            int[] writeDays = { 3, 2, 1 };
            foreach (int i in writeOrder)
            {
                Thread.Sleep(50);
                File.SetLastWriteTime(files[i], future.AddDays(writeDays[i]));
            }

            using (Form form = new Form())
            {
                // The list sorts only once its window is there, as in the main window.
                ThumbnailView view = new ThumbnailView();
                form.Controls.Add(view);
                form.Show();
                view.PauseThumbnailing();
                view.AddItems(files.Reverse().ToArray());

                Assert.Equal("a b c", Sorted(view, new NameSorter()));
                Assert.Equal("c b a", Sorted(view, new NameSorter() { bAscending = false }));
                Assert.Equal("c a b", Sorted(view, new CreationSorter()));
                Assert.Equal("b a c", Sorted(view, new CreationSorter() { bAscending = false }));
                Assert.Equal("c b a", Sorted(view, new ModificationSorter()));
                Assert.Equal("a b c", Sorted(view, new ModificationSorter() { bAscending = false }));
            }
        }

        private static string Sorted(ThumbnailView view, IComparer sorter)
        {
            view.ListViewItemSorter = sorter;
            view.Sort();
            return string.Join(" ", view.Items.Cast<ListViewItem>().Select(item => Path.GetFileNameWithoutExtension((string)item.Tag)));
        }
    }
}
