using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoGalleryMaker.Tests
{
    /// <summary>
    /// Makes photos in a new folder, runs the message loop, and shows ExportDialog as the main
    /// window does, answering its overwrite question.
    /// </summary>
    internal static class Helpers
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "pgm-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string MakePhoto(string folder, string name, int width, int height, Color color)
        {
            string path = Path.Combine(folder, name);
            using (Bitmap bitmap = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(color);
                bitmap.Save(path, ImageFormat.Jpeg);
            }
            return path;
        }

        public static ListViewItem Item(string path, string caption)
        {
            ListViewItem item = new ListViewItem(caption);
            item.Tag = path;
            return item;
        }

        /// <summary>
        /// Runs the message loop until the condition holds, or the time is up.
        /// </summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Shows the dialog modally until it closes itself; "Confirm" is answered with the given
        /// button, onTick runs on the dialog's thread every 50 ms, and a dialog still open after
        /// 60 s fails the test. Returns the dialog's title.
        /// </summary>
        public static string Export(string folder, List<ListViewItem> items, int thumbnailHeight, int imageHeight, string colorScheme, bool useHighSlide, bool exportImages, ExportDialog.ZipExportType zip, DialogResult answer = DialogResult.Yes, Action<ExportDialog> onTick = null)
        {
            using (ExportDialog dialog = new ExportDialog("Trip", folder, items, thumbnailHeight, imageHeight, colorScheme, useHighSlide, exportImages, zip))
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
            {
                DateTime end = DateTime.Now.AddSeconds(60);
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Text == "Confirm")
                            Click(form, answer.ToString());
                    }
                    if (onTick != null)
                        onTick(dialog);
                    if (DateTime.Now > end)
                        dialog.Close();
                };
                timer.Start();
                dialog.ShowDialog();
                Assert.True(DateTime.Now < end, "The dialog did not close by itself.");
                return dialog.Text;
            }
        }

        public static void Click(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button && control.Text.Replace("&", "") == text)
                    ((Button)control).PerformClick();
                else
                    Click(control, text);
            }
        }
    }
}
