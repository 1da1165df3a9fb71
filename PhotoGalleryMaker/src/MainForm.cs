using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PhotoGalleryMaker
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
            cmbColorScheme.SelectedIndex = 0;
            cmbZip.SelectedIndex = 0;
        }

        private void btnAddPhotos_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                thumbnailView.AddItems(openFileDialog.FileNames);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            thumbnailView.Clear();
        }

        /// <summary>
        /// The items stay in the order added until a sort is picked (Descending alone sorts by
        /// name); Descending sets bAscending to false, which swaps the sorter's operands.
        /// </summary>
        private void Sort_Changed(object sender, EventArgs e)
        {
            bool ascending = !chkDescending.Checked;
            switch (cmbSort.SelectedIndex)
            {
                case 1:
                    thumbnailView.ListViewItemSorter = new CreationSorter() { bAscending = ascending };
                    break;
                case 2:
                    thumbnailView.ListViewItemSorter = new ModificationSorter() { bAscending = ascending };
                    break;
                default:
                    thumbnailView.ListViewItemSorter = new NameSorter() { bAscending = ascending };
                    break;
            }
            thumbnailView.Sort();
        }

        /// <summary>
        /// The items go to the export in the order the list shows them. The colour scheme's text
        /// names the stylesheet, and the zip drop-down lists ZipExportType in its own order.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
                return;

            List<ListViewItem> imageList = new List<ListViewItem>();
            foreach (ListViewItem item in thumbnailView.Items)
                imageList.Add(item);

            using (ExportDialog exportDialog = new ExportDialog(txtTitle.Text, folderBrowserDialog.SelectedPath, imageList, (int)nudThumbnailHeight.Value, (int)nudImageHeight.Value, cmbColorScheme.Text, chkUseHighslide.Checked, chkExportImages.Checked, (ExportDialog.ZipExportType)cmbZip.SelectedIndex))
            {
                exportDialog.ShowDialog(this);
            }
        }
    }
}
