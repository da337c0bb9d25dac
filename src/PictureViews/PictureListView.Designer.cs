namespace WeighbridgeModule.PictureViews
{
    partial class PictureListView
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowPhotos = new System.Windows.Forms.FlowLayoutPanel();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.btnAddPhoto = new System.Windows.Forms.Button();
            this.btnRemovePhoto = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowPhotos
            // 
            this.flowPhotos.AutoScroll = true;
            this.flowPhotos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowPhotos.Location = new System.Drawing.Point(0, 0);
            this.flowPhotos.Name = "flowPhotos";
            this.flowPhotos.Size = new System.Drawing.Size(350, 78);
            this.flowPhotos.TabIndex = 0;
            this.flowPhotos.WrapContents = false;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.btnAddPhoto);
            this.panelButtons.Controls.Add(this.btnRemovePhoto);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelButtons.Location = new System.Drawing.Point(350, 0);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(40, 78);
            this.panelButtons.TabIndex = 1;
            // 
            // btnAddPhoto
            // 
            this.btnAddPhoto.Image = global::WeighbridgeModule.Properties.Resources.AddPhoto;
            this.btnAddPhoto.Location = new System.Drawing.Point(2, 2);
            this.btnAddPhoto.Name = "btnAddPhoto";
            this.btnAddPhoto.Size = new System.Drawing.Size(36, 36);
            this.btnAddPhoto.TabIndex = 0;
            this.toolTip1.SetToolTip(this.btnAddPhoto, "Take a photo with the camera of the selected scale");
            this.btnAddPhoto.Click += new System.EventHandler(this.btnAddPhoto_Click);
            // 
            // btnRemovePhoto
            // 
            this.btnRemovePhoto.Enabled = false;
            this.btnRemovePhoto.Image = global::WeighbridgeModule.Properties.Resources.Delete_Trash;
            this.btnRemovePhoto.Location = new System.Drawing.Point(2, 40);
            this.btnRemovePhoto.Name = "btnRemovePhoto";
            this.btnRemovePhoto.Size = new System.Drawing.Size(36, 36);
            this.btnRemovePhoto.TabIndex = 1;
            this.toolTip1.SetToolTip(this.btnRemovePhoto, "Remove the selected photo");
            this.btnRemovePhoto.Click += new System.EventHandler(this.btnRemovePhoto_Click);
            // 
            // PictureListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowPhotos);
            this.Controls.Add(this.panelButtons);
            this.Name = "PictureListView";
            this.Size = new System.Drawing.Size(390, 78);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel flowPhotos;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button btnAddPhoto;
        private System.Windows.Forms.Button btnRemovePhoto;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
