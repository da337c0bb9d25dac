namespace WeighbridgeModule.TicketEditorViews
{
    partial class TareWeightForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labTruck = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labTruckTare = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labContainerTare = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labTotalTare = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReadScale = new System.Windows.Forms.Button();
            this.txtWeight = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labTruck
            // 
            this.labTruck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labTruck.Location = new System.Drawing.Point(12, 9);
            this.labTruck.Name = "labTruck";
            this.labTruck.Size = new System.Drawing.Size(316, 20);
            this.labTruck.TabIndex = 0;
            this.labTruck.Text = "Truck";
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(12, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "Truck tare:";
            // 
            // labTruckTare
            // 
            this.labTruckTare.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.labTruckTare.ForeColor = System.Drawing.Color.Black;
            this.labTruckTare.Location = new System.Drawing.Point(118, 36);
            this.labTruckTare.Name = "labTruckTare";
            this.labTruckTare.Size = new System.Drawing.Size(210, 36);
            this.labTruckTare.TabIndex = 2;
            this.labTruckTare.Text = "N/A";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(12, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 18);
            this.label2.TabIndex = 4;
            this.label2.Text = "Container tare:";
            // 
            // labContainerTare
            // 
            this.labContainerTare.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold);
            this.labContainerTare.Location = new System.Drawing.Point(118, 76);
            this.labContainerTare.Name = "labContainerTare";
            this.labContainerTare.Size = new System.Drawing.Size(210, 18);
            this.labContainerTare.TabIndex = 5;
            this.labContainerTare.Text = "N/A";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(12, 98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 18);
            this.label3.TabIndex = 6;
            this.label3.Text = "Total tare:";
            // 
            // labTotalTare
            // 
            this.labTotalTare.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold);
            this.labTotalTare.Location = new System.Drawing.Point(118, 96);
            this.labTotalTare.Name = "labTotalTare";
            this.labTotalTare.Size = new System.Drawing.Size(210, 22);
            this.labTotalTare.TabIndex = 7;
            this.labTotalTare.Text = "N/A";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnReadScale);
            this.groupBox1.Controls.Add(this.txtWeight);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnSave);
            this.groupBox1.Location = new System.Drawing.Point(12, 128);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(316, 64);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "New truck tare";
            // 
            // btnReadScale
            // 
            this.btnReadScale.Image = global::WeighbridgeModule.Properties.Resources.Scale;
            this.btnReadScale.Location = new System.Drawing.Point(8, 20);
            this.btnReadScale.Name = "btnReadScale";
            this.btnReadScale.Size = new System.Drawing.Size(96, 32);
            this.btnReadScale.TabIndex = 0;
            this.btnReadScale.Text = "&From scale";
            this.btnReadScale.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnReadScale.Click += new System.EventHandler(this.btnReadScale_Click);
            // 
            // txtWeight
            // 
            this.txtWeight.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold);
            this.txtWeight.Location = new System.Drawing.Point(110, 23);
            this.txtWeight.Name = "txtWeight";
            this.txtWeight.Size = new System.Drawing.Size(96, 26);
            this.txtWeight.TabIndex = 1;
            this.txtWeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtWeight.TextChanged += new System.EventHandler(this.txtWeight_TextChanged);
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(208, 23);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(20, 26);
            this.label4.TabIndex = 2;
            this.label4.Text = "t";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSave
            // 
            this.btnSave.Enabled = false;
            this.btnSave.Image = global::WeighbridgeModule.Properties.Resources.Save;
            this.btnSave.Location = new System.Drawing.Point(232, 20);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(76, 32);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "&Save";
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnOK.Location = new System.Drawing.Point(144, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(92, 34);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "&Use tare";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnCancel.Location = new System.Drawing.Point(242, 204);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 34);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Cancel";
            // 
            // TareWeightForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(340, 250);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.labTotalTare);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labContainerTare);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labTruckTare);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labTruck);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TareWeightForm";
            this.ShowInTaskbar = false;
            this.Text = "Truck Tare Weight";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labTruck;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labTruckTare;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labContainerTare;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labTotalTare;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnReadScale;
        private System.Windows.Forms.TextBox txtWeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
