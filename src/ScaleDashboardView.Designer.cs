namespace WeighbridgeModule
{
    partial class ScaleDashboardView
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
            this.labTitle = new System.Windows.Forms.Label();
            this.labWeight = new System.Windows.Forms.Label();
            this.panelSubViews = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.ForeColor = System.Drawing.Color.White;
            this.labTitle.Image = global::WeighbridgeModule.Properties.Resources.Scale;
            this.labTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labTitle.Location = new System.Drawing.Point(0, 0);
            this.labTitle.Name = "labTitle";
            this.labTitle.Padding = new System.Windows.Forms.Padding(28, 0, 0, 0);
            this.labTitle.Size = new System.Drawing.Size(285, 28);
            this.labTitle.TabIndex = 0;
            this.labTitle.Text = "Scale";
            this.labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labWeight
            // 
            this.labWeight.BackColor = System.Drawing.Color.Black;
            this.labWeight.Dock = System.Windows.Forms.DockStyle.Top;
            this.labWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWeight.ForeColor = System.Drawing.Color.Lime;
            this.labWeight.Location = new System.Drawing.Point(0, 28);
            this.labWeight.Name = "labWeight";
            this.labWeight.Size = new System.Drawing.Size(285, 48);
            this.labWeight.TabIndex = 1;
            this.labWeight.Text = "0 kg";
            this.labWeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panelSubViews
            // 
            this.panelSubViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelSubViews.Location = new System.Drawing.Point(0, 76);
            this.panelSubViews.Name = "panelSubViews";
            this.panelSubViews.Size = new System.Drawing.Size(285, 224);
            this.panelSubViews.TabIndex = 2;
            // 
            // ScaleDashboardView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Gray;
            this.Controls.Add(this.panelSubViews);
            this.Controls.Add(this.labWeight);
            this.Controls.Add(this.labTitle);
            this.Name = "ScaleDashboardView";
            this.Size = new System.Drawing.Size(285, 300);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label labWeight;
        private System.Windows.Forms.Panel panelSubViews;
    }
}
