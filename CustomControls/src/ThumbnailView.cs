namespace CustomControls 
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel;
	using System.Drawing;
	using System.IO;
	using System.Drawing.Drawing2D;
    using CustomControls.Properties;
    using System.Threading;
    using System.Collections.Generic;

    /// <summary>
    /// This is one queue entry: the file to preview and the item that will show it.
    /// </summary>
    internal struct WorkerInfo
    {
        public string file;
        public ListViewItem lvItem;
    }
    
    public delegate void EscapePressedHandler(object sender, EventArgs e);
    

	/// <summary>
	/// Displays a directory of thumbnails similar to explorer view of images.
	/// </summary>
	public class ThumbnailView : System.Windows.Forms.ListView 
	{

        private const int WM_KEYDOWN = 0x100; // == 256

         private BackgroundWorker myWorker = new BackgroundWorker();

        private int thumbNailSize = 95;

        private Color thumbBorderColor = Color.Wheat;

		private System.ComponentModel.IContainer components;

        /// <summary>
        /// Event fired when the Esc key is pressed.
        /// </summary>
		public event EscapePressedHandler EscapePressed;


        /// clean up any resources being used.
        protected override void Dispose(bool disposing) 
		{
		    if (disposing) 
		    {
			    if (components != null) 
			        components.Dispose();
		    }
		    base.Dispose( disposing );
		}

        #region Win Form Designer generated code
        /// Initialize all components in spite of the fact that these can be initialized when object is 
        /// declared independently. (initializeComponent()). 
        /// This is required for the "Windows form designer" support and to enable user to modify this 
        /// from the Visual Studio environment's designer view itself if so is the need...
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        /// Defines the size of the thumbnails in pixels. (1-N)
        public int ThumbNailSize
		{
			get{return thumbNailSize;}
			set{thumbNailSize = value;}
		}

        /// <summary>
        /// Border color for the thumbnails.
        /// </summary>
        public Color ThumbBorderColor
        {
            get { return thumbBorderColor; }
            set { thumbBorderColor = value; }
        }

        /// <summary>
        /// True while files wait in the queue or a preview is being built.
        /// </summary>
        public bool IsLoading
        {
            get { lock (infoList) { return infoList.Count > 0 || buildingThumbnail; } }
        }

        private delegate void AddThumbnailDelegate(Image image, ListViewItem item);
        private void AddThumbnail(Image image, ListViewItem item)
        {
            if (this.Disposing) return;

            // ThumbnailThread calls this method. Invoke blocks that thread until the image is
            // added, so only one preview is ever in flight.
            if (this.InvokeRequired)
            {
                AddThumbnailDelegate atd = new AddThumbnailDelegate(AddThumbnail);
                object[] p = { image, item };
                this.Invoke(atd, p);
                return;
            }

            if (LargeImageList == null) return;

            // AddThumbnail runs on the UI thread, but Clear and AddDefaultThumb take the same
            // lock. Taking it here means the new image is always the last one, so its index is
            // Count - 1.
            lock (LargeImageList)
            {
                // LargeImageList is checked again inside the lock because Clear may have set it to
                // null after the first check.
                if (item == null || LargeImageList == null)
                    return;
                LargeImageList.Images.Add(image);
                int i = LargeImageList.Images.Count - 1;

                // The item may have been removed by Clear while its preview was being built. In
                // that case the image is still appended, but no item points at it.
                if (Items.Contains(item))
                    item.ImageIndex = i;
            }

        }

		/// default constructor
		public ThumbnailView()
		{
            InitializeComponent();

            infoList = new List<WorkerInfo>();
            this.Disposed += new EventHandler(thumbnailViewDispose);

            // The thread is started here and runs for the control's whole lifetime. It is stopped
            // in thumbnailViewDispose, and as a background thread it does not keep the process
            // alive when the control is never disposed.
            thumbThread = new Thread(new ThreadStart(ThumbnailThread));
            thumbThread.IsBackground = true;
            thumbThread.Start();
            
		}

        /// class clean-up (forcefully) when the object gets disposed.
        private void thumbnailViewDispose(object sender, EventArgs e)
        {
            // The queue is emptied before the thread is aborted, so no further entries are taken.
            lock ( infoList )
            {
                infoList.Clear();
            }

            if ( thumbThread != null && thumbThread.IsAlive == true )
            {
                thumbThread.Abort();       
            }
        }

        /// <summary>
        /// Gets an image thumbnail.
        /// </summary>
        /// <param name="fileName">Image file to create thumbnail</param>
        /// <returns>Image object for the thumbnail.</returns>
        public Image GetThumbnail(string fileName)
        {
            return GetThumbnail(fileName, thumbNailSize, thumbNailSize, thumbBorderColor);
        }
        /// <summary>
        /// Gets an image thumbnail at the specified size and border color.
        /// </summary>
        /// <param name="fileName">Image file to create thumbnail.</param>
        /// <param name="imgWidth">Width of the thumbnail.</param>
        /// <param name="imgHeight">Height of the thumbnail.</param>
        /// <param name="penColor">Border color of the thumbnail.</param>
        /// <returns></returns>
        public static Image GetThumbnail(string fileName, int imgWidth, int imgHeight, Color penColor)
        {
            Bitmap bmpTarget = null;
            try
            {
                bmpTarget = new Bitmap(fileName);
            }
            catch
            {
                // An unreadable file still produces a preview: a blank bitmap of the requested
                // size.
                bmpTarget = new Bitmap(imgWidth, imgHeight);
            }

            //make thumb smaller if image is smaller.
            imgWidth = (bmpTarget.Width > imgWidth ? imgWidth : bmpTarget.Width);
            // Thumbnails are never enlarged. A 60x40 image with size 95 gives a 60x40 box.
            imgHeight = (bmpTarget.Height > imgHeight ? imgHeight : bmpTarget.Height);

            //Create a new thumb image
            Bitmap bmpNew;
            bmpNew = new Bitmap(imgWidth, imgHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            Graphics g = System.Drawing.Graphics.FromImage(bmpNew);

            int ImgNewWidth = imgWidth;
            int ImgNewHeight = imgHeight;

            //scale to dimensions
            if (bmpTarget.Width > bmpTarget.Height)
            {
                // A 400x300 image in a 95x95 box is drawn at 95 x (300/400 x 95) = 95x71.
                ImgNewHeight = (int)(((float)bmpTarget.Height / bmpTarget.Width) * ImgNewWidth);
            }
            else if (bmpTarget.Width < bmpTarget.Height)
            {
                ImgNewWidth = (int)(((float)bmpTarget.Width / bmpTarget.Height) * ImgNewHeight);
            }

            // This centres the scaled image in the box. For 95x71: x = 47 - 47 = 0, y = 47 - 35 =
            // 12.
            int x = (imgWidth / 2) - (ImgNewWidth / 2);
            int y = (imgHeight / 2) - (ImgNewHeight / 2);
        
            g.PixelOffsetMode = PixelOffsetMode.None;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(bmpTarget, x, y, ImgNewWidth, ImgNewHeight);

            Pen p = new Pen(penColor, 1);
            // The minus 1 keeps the 1-pixel border inside the bitmap.
            g.DrawRectangle(p, 0, 0, bmpNew.Width - 1, bmpNew.Height - 1);
            bmpTarget.Dispose();
            p.Dispose();
            g.Dispose();

            return bmpNew;
        }
        /// <summary>
        /// Gets the image thumb based on the width of the image and its height.
        /// </summary>
        /// <param name="fileName">The image file name.</param>
        /// <param name="imgWidth">The width of the thumbnail to create.</param>
        /// <returns>An System.Drawing.Image instance with the thumbnail.</returns>
        public static Image GetThumbnail(string fileName, int imgWidth)
        {
            Bitmap bmpTarget = null;
            // This 4:3 height is used only for the fallback bitmap. The height is then recomputed
            // from the real aspect ratio.
            int imgHeight = imgWidth * 3 / 4;
            try
            {
                bmpTarget = new Bitmap(fileName);
            }
            catch
            {
                bmpTarget = new Bitmap(imgWidth, imgHeight);
            }

            //make thumb smaller if image is smaller.
            imgWidth = (bmpTarget.Width > imgWidth ? imgWidth : bmpTarget.Width);
            float aspect = (float)bmpTarget.Width / bmpTarget.Height;
            // For an 800x600 source at width 120, the height is ceil(120 / 1.333) = 90.
            imgHeight = (int)Math.Ceiling(imgWidth / aspect);

            //Create a new thumb image
            Bitmap bmpTh;
            bmpTh = new Bitmap(imgWidth, imgHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            Graphics g = System.Drawing.Graphics.FromImage(bmpTh);

            int ImgNewWidth = imgWidth;
            int ImgNewHeight = imgHeight;

            //scale to dimensions
            if (bmpTarget.Width > bmpTarget.Height)
            {
                ImgNewHeight = (int)(((float)bmpTarget.Height / bmpTarget.Width) * ImgNewWidth);
            }
            else if (bmpTarget.Width < bmpTarget.Height)
            {
                ImgNewWidth = (int)(((float)bmpTarget.Width / bmpTarget.Height) * ImgNewHeight);
            }

            int x = (imgWidth / 2) - (ImgNewWidth / 2);
            int y = (imgHeight / 2) - (ImgNewHeight / 2);

            g.PixelOffsetMode = PixelOffsetMode.None;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(bmpTarget, x, y, ImgNewWidth, ImgNewHeight);

            // This overload always uses Wheat, whatever ThumbBorderColor is set to.
            Pen p = new Pen(Color.Wheat, 1);
            g.DrawRectangle(p, 0, 0, bmpTh.Width - 1, bmpTh.Height - 1);
            bmpTarget.Dispose();
            p.Dispose();
            g.Dispose();

            return bmpTh;
        }


       
        private void AddDefaultThumb()
		{
			if ( defaultThumbAdded == true )
				return;

			if ( LargeImageList == null )
			{
				LargeImageList = new ImageList();
				// ThumbNailSize is read only when the list is created here. Changing it later does
				// not resize existing entries.
				LargeImageList.ImageSize = new Size(thumbNailSize, thumbNailSize);
				LargeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
				LargeImageList.TransparentColor = System.Drawing.Color.White;
			}
			
			Bitmap bmpTh;
            lock (LargeImageList)
            {
                bmpTh = new Bitmap
                    (LargeImageList.ImageSize.Width, LargeImageList.ImageSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
            }
            Graphics g = System.Drawing.Graphics.FromImage(bmpTh); 
			Brush b = new SolidBrush(Color.White);
			Rectangle rec = new Rectangle(0,0, bmpTh.Width - 1, bmpTh.Height - 1);
			g.FillRectangle(b, rec);

			Pen p = new Pen(Color.Wheat, 1);
			g.DrawRectangle(p, 0, 0, bmpTh.Width - 1, bmpTh.Height - 1);
			g.Dispose();
			b.Dispose();
			p.Dispose();

            lock (LargeImageList)
            {
                LargeImageList.Images.Add(bmpTh);
            }
            // Clear resets this flag, so the next add builds a fresh list with the placeholder
            // again at index 0.
            defaultThumbAdded = true;
		}

        private List<WorkerInfo> infoList;
        private bool defaultThumbAdded = false;
        
        private Thread thumbThread;

        private bool pauseThumbnailing = false;

        private bool buildingThumbnail = false;

        /// <summary>
        /// Pauses the thumbnail process in the queue.
        /// </summary>
        public void PauseThumbnailing()
        {
            this.pauseThumbnailing = true;
        }


        /// <summary>
        /// Resumes the thumbnailing process in the queue.
        /// </summary>
        public void ResumeThumbnailing()
        {
            this.pauseThumbnailing = false;
        }


        /// <summary>
        /// This loop only ends when thumbnailViewDispose aborts the thread. It takes the oldest
        /// queued entry, so previews appear in the order items were added. Pausing is checked only
        /// between entries, so a preview already being built still finishes. The queue also waits
        /// while the control has no window handle (not yet shown, or its dialog closed), as the
        /// previews are handed to the UI thread through it.
        /// </summary>
        private void ThumbnailThread()
        {
            while (true)
            {
                if ( pauseThumbnailing == false && this.IsHandleCreated )
                {
                    string file = "";
                    ListViewItem item = null;

                    lock (infoList)
                    {
                        if (infoList.Count > 0)
                        {
                            WorkerInfo info = infoList[0];
                            file = info.file;
                            item = info.lvItem;
                            // Info was read from index 0, so the first equal entry that Remove
                            // finds is the head itself.
                            infoList.Remove(info);
                            buildingThumbnail = true;
                        }
                    }

                    // An empty file means nothing was dequeued this pass. The one-argument
                    // GetThumbnail uses the current ThumbNailSize and ThumbBorderColor.
                    if (item != null && file != "")
                    {
                        // Fire off event to draw thumb.
                        try
                        {
                            AddThumbnail(GetThumbnail(file), item);
                        }
                        catch (InvalidOperationException)
                        {
                            // The window handle went away while the preview was built, so the
                            // entry goes back to the head of the queue until it is shown again.
                            WorkerInfo info;
                            info.file = file;
                            info.lvItem = item;

                            lock (infoList)
                            {
                                infoList.Insert(0, info);
                            }
                        }
                    }
                    buildingThumbnail = false;
                }
                // The 10 ms sleep stops the loop from spinning while the queue is empty or paused.
                Thread.Sleep(10);
            }
        }

		/// <summary>
		/// Add a file to list.
		/// </summary>
		/// <param name="file">The file to add.</param>
		public void AddItem(string file, string caption)
		{
			// add default thumb - since there is none associated with the file.
			AddDefaultThumb();
		
			BeginUpdate();

			ListViewItem li = Items.Add(Path.GetFileName(file));
			// Index 0 is the placeholder from AddDefaultThumb, which must run before any item is
			// added.
			li.ImageIndex = 0;
			li.Tag = file;
			// Caption replaces the file name as the text. Tag keeps the full path.
			li.Text = caption;
			
			EndUpdate();

			if (myWorker != null)
			{
                WorkerInfo info;
                info.file = file;
                info.lvItem = li;

                lock ( infoList )
                {
                    infoList.Add(info);
                }
			}
		}
        /// <summary>
        /// Event fires up when the Esc key is pressed.
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // After raising EscapePressed, the key still goes to the base handler, so default
            // processing continues.
            if (msg.Msg == WM_KEYDOWN && keyData == Keys.Escape)
            {
                // Copying the handler to a local means an unsubscribe between the null check and
                // the call cannot cause a null call.
                EscapePressedHandler handler = EscapePressed;
                if (handler != null)
                    handler(this, new EventArgs());
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
		/// <summary>
		/// Adds an array of files to the view pane.
		/// </summary>
		/// <param name="fileList">String array of fully qualified files.</param>
        public void AddItems(string[] fileList)
        {
            // cancel any thread working prior to loading.
            if (myWorker != null && myWorker.IsBusy)
            {
                myWorker.CancelAsync();
            }

            // add default thumb - since there is none associated with the file.
            AddDefaultThumb();

            BeginUpdate();

            // iterate through the list and build the work items for the thumbnail thread.
            List<WorkerInfo> batch = new List<WorkerInfo>();
            foreach (string file in fileList)
            {
                ListViewItem li = Items.Add(Path.GetFileName(file));
                // Each item shows the placeholder until AddThumbnail gives it a new index.
                li.ImageIndex = 0;
                li.Tag = file;
                
                WorkerInfo info;
                info.file = file;
                info.lvItem = li;

                lock ( batch )
                {
                    batch.Add(info);
                }
            }

            EndUpdate();

            // The whole batch is queued under one lock, after EndUpdate, so the thread sees it in
            // list order.
            lock ( infoList )
            {
                infoList.AddRange(batch);
            }
        }
        /// <summary>
        /// clears the list.
        /// </summary>
        public new void Clear()
        {
            // Emptying the queue first stops the thread from starting previews for items about to
            // be removed. A preview already in flight reaches the null check in AddThumbnail.
            if (infoList != null)
            {
                lock (infoList)
                {
                    infoList.Clear();
                }
            }

            if (LargeImageList != null)
            {
                lock (LargeImageList)
                {
                    LargeImageList.Images.Clear();
                    // Setting this to null makes AddDefaultThumb create a new list, so index 0 is
                    // again the placeholder.
                    LargeImageList = null;
                }
            }
            Items.Clear();
            defaultThumbAdded = false;

            base.Clear();
        }	
	}
}
