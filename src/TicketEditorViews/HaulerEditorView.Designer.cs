namespace WeighbridgeModule.TicketEditorViews
{
    partial class HaulerEditorView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cboContainerType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboWasteType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboSubLocation = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboHaulerNum = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Container:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboContainerType
            // 
            this.cboContainerType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboContainerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboContainerType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboContainerType.Location = new System.Drawing.Point(106, 4);
            this.cboContainerType.Name = "cboContainerType";
            this.cboContainerType.Size = new System.Drawing.Size(280, 24);
            this.cboContainerType.TabIndex = 1;
            this.cboContainerType.SelectedIndexChanged += new System.EventHandler(this.cboContainerType_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(4, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(98, 24);
            this.label2.TabIndex = 2;
            this.label2.Text = "Waste Type:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboWasteType
            // 
            this.cboWasteType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboWasteType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWasteType.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboWasteType.Location = new System.Drawing.Point(106, 32);
            this.cboWasteType.Name = "cboWasteType";
            this.cboWasteType.Size = new System.Drawing.Size(280, 24);
            this.cboWasteType.TabIndex = 3;
            this.cboWasteType.SelectedIndexChanged += new System.EventHandler(this.cboWasteType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(4, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(98, 24);
            this.label3.TabIndex = 4;
            this.label3.Text = "Sub Location:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboSubLocation
            // 
            this.cboSubLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSubLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSubLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboSubLocation.Location = new System.Drawing.Point(106, 60);
            this.cboSubLocation.Name = "cboSubLocation";
            this.cboSubLocation.Size = new System.Drawing.Size(280, 24);
            this.cboSubLocation.TabIndex = 5;
            this.cboSubLocation.SelectedIndexChanged += new System.EventHandler(this.cboSubLocation_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Location = new System.Drawing.Point(4, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(98, 24);
            this.label4.TabIndex = 6;
            this.label4.Text = "Hauler:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboHaulerNum
            // 
            this.cboHaulerNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboHaulerNum.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboHaulerNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboHaulerNum.Location = new System.Drawing.Point(106, 88);
            this.cboHaulerNum.Name = "cboHaulerNum";
            this.cboHaulerNum.Size = new System.Drawing.Size(280, 24);
            this.cboHaulerNum.TabIndex = 7;
            this.cboHaulerNum.SelectedIndexChanged += new System.EventHandler(this.cboHaulerNum_SelectedIndexChanged);
            // 
            // HaulerEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cboHaulerNum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboSubLocation);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboWasteType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboContainerType);
            this.Controls.Add(this.label1);
            this.Name = "HaulerEditorView";
            this.Size = new System.Drawing.Size(390, 117);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboContainerType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboWasteType;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboSubLocation;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboHaulerNum;
    }
}
