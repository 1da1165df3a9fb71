/*
 * Orders list view items by the file name, without directory, of the path in each item's Tag,
 * ascending unless bAscending is false.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace PhotoGalleryMaker
{
    public class NameSorter : IComparer
    {
        public int column;
        public bool bAscending = true;

        public int Compare(object x, object y)
        {
            string XName = Path.GetFileName((x as ListViewItem).Tag as string);
            string YName = Path.GetFileName((y as ListViewItem).Tag as string);
            if (bAscending)
                return XName.CompareTo(YName);

            return YName.CompareTo(XName);
        }
    }
}
