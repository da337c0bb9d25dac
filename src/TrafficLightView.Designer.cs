namespace WeighbridgeModule {
    partial class TrafficLightView {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            if (disposing && Settings != null) {
                GenLib.Utils.EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(GetLeftLight(), this);
                GenLib.Utils.EventHelper.RemoveAllEventHandlersdSubscribedBySubscriber(GetRightLight(), this);
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.picWeighbridge = new System.Windows.Forms.PictureBox();
            this.picRight = new System.Windows.Forms.PictureBox();
            this.picLeft = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.triggerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.turnGreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.turnRedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.whatsWrongToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.picWeighbridge)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeft)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // picWeighbridge
            // 
            this.picWeighbridge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picWeighbridge.Image = global::WeighbridgeModule.Properties.Resources.Weighbridge_R;
            this.picWeighbridge.Location = new System.Drawing.Point(51, 0);
            this.picWeighbridge.Name = "picWeighbridge";
            this.picWeighbridge.Size = new System.Drawing.Size(183, 56);
            this.picWeighbridge.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picWeighbridge.TabIndex = 2;
            this.picWeighbridge.TabStop = false;
            // 
            // picRight
            // 
            this.picRight.ContextMenuStrip = this.contextMenuStrip1;
            this.picRight.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.picRight.Image = global::WeighbridgeModule.Properties.Resources.TrafficLights_L_G;
            this.picRight.Location = new System.Drawing.Point(234, 0);
            this.picRight.Name = "picRight";
            this.picRight.Size = new System.Drawing.Size(51, 56);
            this.picRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picRight.TabIndex = 4;
            this.picRight.TabStop = false;
            this.toolTip1.SetToolTip(this.picRight, "Double click to trigger.");
            this.picRight.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.picRight_MouseDoubleClick);
            // 
            // picLeft
            // 
            this.picLeft.ContextMenuStrip = this.contextMenuStrip1;
            this.picLeft.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.picLeft.Image = global::WeighbridgeModule.Properties.Resources.TrafficLights_L_R;
            this.picLeft.Location = new System.Drawing.Point(0, 0);
            this.picLeft.Name = "picLeft";
            this.picLeft.Size = new System.Drawing.Size(51, 56);
            this.picLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picLeft.TabIndex = 3;
            this.picLeft.TabStop = false;
            this.toolTip1.SetToolTip(this.picLeft, "Double click to trigger.");
            this.picLeft.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.picLeft_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.triggerToolStripMenuItem,
            this.toolStripSeparator1,
            this.turnRedToolStripMenuItem,
            this.turnGreenToolStripMenuItem,
            this.toolStripSeparator2,
            this.refreshToolStripMenuItem,
            this.whatsWrongToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(198, 148);
            // 
            // triggerToolStripMenuItem
            // 
            this.triggerToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.triggerToolStripMenuItem.Name = "triggerToolStripMenuItem";
            this.triggerToolStripMenuItem.ShortcutKeyDisplayString = "(Double click)";
            this.triggerToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.triggerToolStripMenuItem.Text = "Trigger";
            this.triggerToolStripMenuItem.Click += new System.EventHandler(this.triggerToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // turnGreenToolStripMenuItem
            // 
            this.turnGreenToolStripMenuItem.Name = "turnGreenToolStripMenuItem";
            this.turnGreenToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.turnGreenToolStripMenuItem.Text = "Turn Green";
            this.turnGreenToolStripMenuItem.Click += new System.EventHandler(this.turnGreenToolStripMenuItem_Click);
            // 
            // turnRedToolStripMenuItem
            // 
            this.turnRedToolStripMenuItem.Name = "turnRedToolStripMenuItem";
            this.turnRedToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.turnRedToolStripMenuItem.Text = "Turn Red";
            this.turnRedToolStripMenuItem.Click += new System.EventHandler(this.turnRedToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(194, 6);
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // whatsWrongToolStripMenuItem
            // 
            this.whatsWrongToolStripMenuItem.Name = "whatsWrongToolStripMenuItem";
            this.whatsWrongToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
            this.whatsWrongToolStripMenuItem.Text = "What\'s wrong?";
            this.whatsWrongToolStripMenuItem.Click += new System.EventHandler(this.whatsWrongToolStripMenuItem_Click);
            // 
            // TrafficLightView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.picWeighbridge);
            this.Controls.Add(this.picRight);
            this.Controls.Add(this.picLeft);
            this.Name = "TrafficLightView";
            this.Size = new System.Drawing.Size(285, 56);
            ((System.ComponentModel.ISupportInitialize)(this.picWeighbridge)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLeft)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picWeighbridge;
        private System.Windows.Forms.PictureBox picLeft;
        private System.Windows.Forms.PictureBox picRight;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem triggerToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem turnGreenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem turnRedToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem whatsWrongToolStripMenuItem;
    }
}
