/*
 * Orders list view items by creation time of the file path in each item's Tag, oldest first when
 * bAscending is true.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace PhotoGalleryMaker
{
    public class CreationSorter : IComparer
    {
        public int column;
        public bool bAscending = true;

        public int Compare(object x, object y)
        {
            DateTime dtX = File.GetCreationTime((x as ListViewItem).Tag as string);
            DateTime dtY = File.GetCreationTime((y as ListViewItem).Tag as string);
            if (bAscending)
                return dtX.CompareTo(dtY);

            // Swapped operands give newest first.
            return dtY.CompareTo(dtX);
        }
    }
}
