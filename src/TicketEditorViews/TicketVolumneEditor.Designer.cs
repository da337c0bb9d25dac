namespace WeighbridgeModule.TicketEditorViews
{
    partial class TicketVolumneEditor
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtVolume = new System.Windows.Forms.TextBox();
            this.labMessage = new System.Windows.Forms.Label();
            this.labUnit = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labTitle
            // 
            this.labTitle.BackColor = System.Drawing.Color.LightSlateGray;
            this.labTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labTitle.Location = new System.Drawing.Point(0, 0);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(468, 19);
            this.labTitle.TabIndex = 0;
            this.labTitle.Text = "Volume";
            this.labTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label1.Location = new System.Drawing.Point(44, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "Volume:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVolume
            // 
            this.txtVolume.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold);
            this.txtVolume.Location = new System.Drawing.Point(128, 36);
            this.txtVolume.Name = "txtVolume";
            this.txtVolume.Size = new System.Drawing.Size(183, 30);
            this.txtVolume.TabIndex = 2;
            this.txtVolume.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVolume.TextChanged += new System.EventHandler(this.txtVolume_TextChanged);
            // 
            // labMessage
            // 
            this.labMessage.ForeColor = System.Drawing.Color.Firebrick;
            this.labMessage.Location = new System.Drawing.Point(128, 72);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(300, 20);
            this.labMessage.TabIndex = 3;
            // 
            // labUnit
            // 
            this.labUnit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labUnit.Location = new System.Drawing.Point(317, 38);
            this.labUnit.Name = "labUnit";
            this.labUnit.Size = new System.Drawing.Size(80, 25);
            this.labUnit.TabIndex = 4;
            this.labUnit.Text = "M3";
            this.labUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TicketVolumneEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labUnit);
            this.Controls.Add(this.labMessage);
            this.Controls.Add(this.txtVolume);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labTitle);
            this.Name = "TicketVolumneEditor";
            this.Size = new System.Drawing.Size(468, 191);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtVolume;
        private System.Windows.Forms.Label labMessage;
        private System.Windows.Forms.Label labUnit;
    }
}
