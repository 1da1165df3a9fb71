namespace PhotoGalleryMaker
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.thumbnailView = new CustomControls.ThumbnailView();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.btnAddPhotos = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.lblSort = new System.Windows.Forms.Label();
            this.cmbSort = new System.Windows.Forms.ComboBox();
            this.chkDescending = new System.Windows.Forms.CheckBox();
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this.lblThumbnailHeight = new System.Windows.Forms.Label();
            this.nudThumbnailHeight = new System.Windows.Forms.NumericUpDown();
            this.lblImageHeight = new System.Windows.Forms.Label();
            this.nudImageHeight = new System.Windows.Forms.NumericUpDown();
            this.lblColorScheme = new System.Windows.Forms.Label();
            this.cmbColorScheme = new System.Windows.Forms.ComboBox();
            this.chkUseHighslide = new System.Windows.Forms.CheckBox();
            this.chkExportImages = new System.Windows.Forms.CheckBox();
            this.cmbZip = new System.Windows.Forms.ComboBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.pnlOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudImageHeight)).BeginInit();
            this.SuspendLayout();
            // 
            // thumbnailView
            // 
            this.thumbnailView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbnailView.LabelEdit = true;
            this.thumbnailView.Location = new System.Drawing.Point(0, 96);
            this.thumbnailView.Name = "thumbnailView";
            this.thumbnailView.Size = new System.Drawing.Size(784, 465);
            this.thumbnailView.TabIndex = 1;
            this.thumbnailView.UseCompatibleStateImageBehavior = false;
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.btnAddPhotos);
            this.pnlOptions.Controls.Add(this.btnClear);
            this.pnlOptions.Controls.Add(this.lblSort);
            this.pnlOptions.Controls.Add(this.cmbSort);
            this.pnlOptions.Controls.Add(this.chkDescending);
            this.pnlOptions.Controls.Add(this.lblTitle);
            this.pnlOptions.Controls.Add(this.txtTitle);
            this.pnlOptions.Controls.Add(this.lblThumbnailHeight);
            this.pnlOptions.Controls.Add(this.nudThumbnailHeight);
            this.pnlOptions.Controls.Add(this.lblImageHeight);
            this.pnlOptions.Controls.Add(this.nudImageHeight);
            this.pnlOptions.Controls.Add(this.lblColorScheme);
            this.pnlOptions.Controls.Add(this.cmbColorScheme);
            this.pnlOptions.Controls.Add(this.chkUseHighslide);
            this.pnlOptions.Controls.Add(this.chkExportImages);
            this.pnlOptions.Controls.Add(this.cmbZip);
            this.pnlOptions.Controls.Add(this.btnExport);
            this.pnlOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOptions.Location = new System.Drawing.Point(0, 0);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(784, 96);
            this.pnlOptions.TabIndex = 0;
            // 
            // btnAddPhotos
            // 
            this.btnAddPhotos.Location = new System.Drawing.Point(12, 8);
            this.btnAddPhotos.Name = "btnAddPhotos";
            this.btnAddPhotos.Size = new System.Drawing.Size(100, 23);
            this.btnAddPhotos.TabIndex = 0;
            this.btnAddPhotos.Text = "Add Photos...";
            this.btnAddPhotos.UseVisualStyleBackColor = true;
            this.btnAddPhotos.Click += new System.EventHandler(this.btnAddPhotos_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(118, 8);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Clear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // lblSort
            // 
            this.lblSort.AutoSize = true;
            this.lblSort.Location = new System.Drawing.Point(215, 13);
            this.lblSort.Name = "lblSort";
            this.lblSort.Size = new System.Drawing.Size(44, 13);
            this.lblSort.TabIndex = 2;
            this.lblSort.Text = "Sort by:";
            // 
            // cmbSort
            // 
            this.cmbSort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSort.Items.AddRange(new object[] {
            "Name",
            "Date Created",
            "Date Modified"});
            this.cmbSort.Location = new System.Drawing.Point(265, 9);
            this.cmbSort.Name = "cmbSort";
            this.cmbSort.Size = new System.Drawing.Size(121, 21);
            this.cmbSort.TabIndex = 3;
            this.cmbSort.SelectedIndexChanged += new System.EventHandler(this.Sort_Changed);
            // 
            // chkDescending
            // 
            this.chkDescending.AutoSize = true;
            this.chkDescending.Location = new System.Drawing.Point(398, 11);
            this.chkDescending.Name = "chkDescending";
            this.chkDescending.Size = new System.Drawing.Size(83, 17);
            this.chkDescending.TabIndex = 4;
            this.chkDescending.Text = "Descending";
            this.chkDescending.UseVisualStyleBackColor = true;
            this.chkDescending.CheckedChanged += new System.EventHandler(this.Sort_Changed);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(12, 43);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(30, 13);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(48, 40);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(160, 20);
            this.txtTitle.TabIndex = 6;
            // 
            // lblThumbnailHeight
            // 
            this.lblThumbnailHeight.AutoSize = true;
            this.lblThumbnailHeight.Location = new System.Drawing.Point(215, 43);
            this.lblThumbnailHeight.Name = "lblThumbnailHeight";
            this.lblThumbnailHeight.Size = new System.Drawing.Size(92, 13);
            this.lblThumbnailHeight.TabIndex = 7;
            this.lblThumbnailHeight.Text = "Thumbnail height:";
            // 
            // nudThumbnailHeight
            // 
            this.nudThumbnailHeight.Location = new System.Drawing.Point(313, 40);
            this.nudThumbnailHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudThumbnailHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudThumbnailHeight.Name = "nudThumbnailHeight";
            this.nudThumbnailHeight.Size = new System.Drawing.Size(60, 20);
            this.nudThumbnailHeight.TabIndex = 8;
            this.nudThumbnailHeight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblImageHeight
            // 
            this.lblImageHeight.AutoSize = true;
            this.lblImageHeight.Location = new System.Drawing.Point(385, 43);
            this.lblImageHeight.Name = "lblImageHeight";
            this.lblImageHeight.Size = new System.Drawing.Size(73, 13);
            this.lblImageHeight.TabIndex = 9;
            this.lblImageHeight.Text = "Image height:";
            // 
            // nudImageHeight
            // 
            this.nudImageHeight.Location = new System.Drawing.Point(464, 40);
            this.nudImageHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudImageHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.nudImageHeight.Name = "nudImageHeight";
            this.nudImageHeight.Size = new System.Drawing.Size(60, 20);
            this.nudImageHeight.TabIndex = 10;
            this.nudImageHeight.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            // 
            // lblColorScheme
            // 
            this.lblColorScheme.AutoSize = true;
            this.lblColorScheme.Location = new System.Drawing.Point(536, 43);
            this.lblColorScheme.Name = "lblColorScheme";
            this.lblColorScheme.Size = new System.Drawing.Size(80, 13);
            this.lblColorScheme.TabIndex = 11;
            this.lblColorScheme.Text = "Colour scheme:";
            // 
            // cmbColorScheme
            // 
            this.cmbColorScheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColorScheme.Items.AddRange(new object[] {
            "Dark",
            "Light"});
            this.cmbColorScheme.Location = new System.Drawing.Point(622, 39);
            this.cmbColorScheme.Name = "cmbColorScheme";
            this.cmbColorScheme.Size = new System.Drawing.Size(80, 21);
            this.cmbColorScheme.TabIndex = 12;
            // 
            // chkUseHighslide
            // 
            this.chkUseHighslide.AutoSize = true;
            this.chkUseHighslide.Checked = true;
            this.chkUseHighslide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUseHighslide.Location = new System.Drawing.Point(12, 71);
            this.chkUseHighslide.Name = "chkUseHighslide";
            this.chkUseHighslide.Size = new System.Drawing.Size(91, 17);
            this.chkUseHighslide.TabIndex = 13;
            this.chkUseHighslide.Text = "Use Highslide";
            this.chkUseHighslide.UseVisualStyleBackColor = true;
            // 
            // chkExportImages
            // 
            this.chkExportImages.AutoSize = true;
            this.chkExportImages.Checked = true;
            this.chkExportImages.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkExportImages.Location = new System.Drawing.Point(118, 71);
            this.chkExportImages.Name = "chkExportImages";
            this.chkExportImages.Size = new System.Drawing.Size(92, 17);
            this.chkExportImages.TabIndex = 14;
            this.chkExportImages.Text = "Export images";
            this.chkExportImages.UseVisualStyleBackColor = true;
            // 
            // cmbZip
            // 
            this.cmbZip.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZip.Items.AddRange(new object[] {
            "No zip",
            "Zip source images",
            "Zip web images"});
            this.cmbZip.Location = new System.Drawing.Point(215, 69);
            this.cmbZip.Name = "cmbZip";
            this.cmbZip.Size = new System.Drawing.Size(130, 21);
            this.cmbZip.TabIndex = 15;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(357, 67);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 16;
            this.btnExport.Text = "Export...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Image files|*.jpg;*.jpeg;*.png;*.gif;*.bmp|All files|*.*";
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.Title = "Add Photos";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this.thumbnailView);
            this.Controls.Add(this.pnlOptions);
            this.Name = "MainForm";
            this.Text = "Photo Gallery Maker";
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudThumbnailHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudImageHeight)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CustomControls.ThumbnailView thumbnailView;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.Button btnAddPhotos;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lblSort;
        private System.Windows.Forms.ComboBox cmbSort;
        private System.Windows.Forms.CheckBox chkDescending;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtTitle;
        private System.Windows.Forms.Label lblThumbnailHeight;
        private System.Windows.Forms.NumericUpDown nudThumbnailHeight;
        private System.Windows.Forms.Label lblImageHeight;
        private System.Windows.Forms.NumericUpDown nudImageHeight;
        private System.Windows.Forms.Label lblColorScheme;
        private System.Windows.Forms.ComboBox cmbColorScheme;
        private System.Windows.Forms.CheckBox chkUseHighslide;
        private System.Windows.Forms.CheckBox chkExportImages;
        private System.Windows.Forms.ComboBox cmbZip;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
    }
}
