namespace WeighbridgeModule.TicketEditorViews
{
    partial class PriceView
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.labRate = new System.Windows.Forms.Label();
            this.labMinWeight = new System.Windows.Forms.Label();
            this.labExcTaxName = new System.Windows.Forms.Label();
            this.labTaxName = new System.Windows.Forms.Label();
            this.labIncTaxName = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labChargeExcTax = new System.Windows.Forms.Label();
            this.labTax = new System.Windows.Forms.Label();
            this.labChargeIncTax = new System.Windows.Forms.Label();
            this.labExtraItemTitle = new System.Windows.Forms.Label();
            this.labExtraItemChargeExcTax = new System.Windows.Forms.Label();
            this.labExtraItemTax = new System.Windows.Forms.Label();
            this.labExtraItemChargeIncTax = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labGrandTotalExcTax = new System.Windows.Forms.Label();
            this.labGrandTax = new System.Windows.Forms.Label();
            this.labGrandTotalIncTax = new System.Windows.Forms.Label();
            this.btnOverridePrice = new System.Windows.Forms.Button();
            this.btnDiscardOverride = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.btnDetails = new System.Windows.Forms.Button();
            this.labStatus = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Rate:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labRate
            // 
            this.labRate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labRate.Location = new System.Drawing.Point(58, 4);
            this.labRate.Name = "labRate";
            this.labRate.Size = new System.Drawing.Size(200, 20);
            this.labRate.TabIndex = 1;
            this.labRate.Text = "$0.00 per t";
            this.labRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labMinWeight
            // 
            this.labMinWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labMinWeight.Location = new System.Drawing.Point(264, 4);
            this.labMinWeight.Name = "labMinWeight";
            this.labMinWeight.Size = new System.Drawing.Size(196, 20);
            this.labMinWeight.TabIndex = 2;
            this.labMinWeight.Text = "Min. weight: N/A";
            this.labMinWeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labExcTaxName
            // 
            this.labExcTaxName.ForeColor = System.Drawing.Color.Gray;
            this.labExcTaxName.Location = new System.Drawing.Point(150, 26);
            this.labExcTaxName.Name = "labExcTaxName";
            this.labExcTaxName.Size = new System.Drawing.Size(100, 16);
            this.labExcTaxName.TabIndex = 3;
            this.labExcTaxName.Text = "exc. GST";
            this.labExcTaxName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labTaxName
            // 
            this.labTaxName.ForeColor = System.Drawing.Color.Gray;
            this.labTaxName.Location = new System.Drawing.Point(254, 26);
            this.labTaxName.Name = "labTaxName";
            this.labTaxName.Size = new System.Drawing.Size(100, 16);
            this.labTaxName.TabIndex = 4;
            this.labTaxName.Text = "GST (10.0%)";
            this.labTaxName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labIncTaxName
            // 
            this.labIncTaxName.ForeColor = System.Drawing.Color.Gray;
            this.labIncTaxName.Location = new System.Drawing.Point(358, 26);
            this.labIncTaxName.Name = "labIncTaxName";
            this.labIncTaxName.Size = new System.Drawing.Size(102, 16);
            this.labIncTaxName.TabIndex = 5;
            this.labIncTaxName.Text = "inc. GST";
            this.labIncTaxName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(8, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(140, 20);
            this.label3.TabIndex = 6;
            this.label3.Text = "This ticket:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labChargeExcTax
            // 
            this.labChargeExcTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labChargeExcTax.Location = new System.Drawing.Point(150, 42);
            this.labChargeExcTax.Name = "labChargeExcTax";
            this.labChargeExcTax.Size = new System.Drawing.Size(100, 20);
            this.labChargeExcTax.TabIndex = 7;
            this.labChargeExcTax.Text = "N/A";
            this.labChargeExcTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labTax
            // 
            this.labTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labTax.Location = new System.Drawing.Point(254, 42);
            this.labTax.Name = "labTax";
            this.labTax.Size = new System.Drawing.Size(100, 20);
            this.labTax.TabIndex = 8;
            this.labTax.Text = "N/A";
            this.labTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labChargeIncTax
            // 
            this.labChargeIncTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labChargeIncTax.Location = new System.Drawing.Point(358, 42);
            this.labChargeIncTax.Name = "labChargeIncTax";
            this.labChargeIncTax.Size = new System.Drawing.Size(102, 20);
            this.labChargeIncTax.TabIndex = 9;
            this.labChargeIncTax.Text = "N/A";
            this.labChargeIncTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labExtraItemTitle
            // 
            this.labExtraItemTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labExtraItemTitle.ForeColor = System.Drawing.Color.Gray;
            this.labExtraItemTitle.Location = new System.Drawing.Point(8, 62);
            this.labExtraItemTitle.Name = "labExtraItemTitle";
            this.labExtraItemTitle.Size = new System.Drawing.Size(140, 20);
            this.labExtraItemTitle.TabIndex = 10;
            this.labExtraItemTitle.Text = "Extra Items (0):";
            this.labExtraItemTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labExtraItemChargeExcTax
            // 
            this.labExtraItemChargeExcTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labExtraItemChargeExcTax.Location = new System.Drawing.Point(150, 62);
            this.labExtraItemChargeExcTax.Name = "labExtraItemChargeExcTax";
            this.labExtraItemChargeExcTax.Size = new System.Drawing.Size(100, 20);
            this.labExtraItemChargeExcTax.TabIndex = 11;
            this.labExtraItemChargeExcTax.Text = "N/A";
            this.labExtraItemChargeExcTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labExtraItemTax
            // 
            this.labExtraItemTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labExtraItemTax.Location = new System.Drawing.Point(254, 62);
            this.labExtraItemTax.Name = "labExtraItemTax";
            this.labExtraItemTax.Size = new System.Drawing.Size(100, 20);
            this.labExtraItemTax.TabIndex = 12;
            this.labExtraItemTax.Text = "N/A";
            this.labExtraItemTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labExtraItemChargeIncTax
            // 
            this.labExtraItemChargeIncTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labExtraItemChargeIncTax.Location = new System.Drawing.Point(358, 62);
            this.labExtraItemChargeIncTax.Name = "labExtraItemChargeIncTax";
            this.labExtraItemChargeIncTax.Size = new System.Drawing.Size(102, 20);
            this.labExtraItemChargeIncTax.TabIndex = 13;
            this.labExtraItemChargeIncTax.Text = "N/A";
            this.labExtraItemChargeIncTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.label4.Location = new System.Drawing.Point(8, 88);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(140, 26);
            this.label4.TabIndex = 14;
            this.label4.Text = "Total:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labGrandTotalExcTax
            // 
            this.labGrandTotalExcTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labGrandTotalExcTax.Location = new System.Drawing.Point(150, 88);
            this.labGrandTotalExcTax.Name = "labGrandTotalExcTax";
            this.labGrandTotalExcTax.Size = new System.Drawing.Size(100, 26);
            this.labGrandTotalExcTax.TabIndex = 15;
            this.labGrandTotalExcTax.Text = "N/A";
            this.labGrandTotalExcTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labGrandTax
            // 
            this.labGrandTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labGrandTax.Location = new System.Drawing.Point(254, 88);
            this.labGrandTax.Name = "labGrandTax";
            this.labGrandTax.Size = new System.Drawing.Size(100, 26);
            this.labGrandTax.TabIndex = 16;
            this.labGrandTax.Text = "N/A";
            this.labGrandTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labGrandTotalIncTax
            // 
            this.labGrandTotalIncTax.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.labGrandTotalIncTax.Location = new System.Drawing.Point(358, 88);
            this.labGrandTotalIncTax.Name = "labGrandTotalIncTax";
            this.labGrandTotalIncTax.Size = new System.Drawing.Size(102, 26);
            this.labGrandTotalIncTax.TabIndex = 17;
            this.labGrandTotalIncTax.Text = "N/A";
            this.labGrandTotalIncTax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOverridePrice
            // 
            this.btnOverridePrice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnOverridePrice.Image = global::WeighbridgeModule.Properties.Resources.Edit;
            this.btnOverridePrice.Location = new System.Drawing.Point(8, 120);
            this.btnOverridePrice.Name = "btnOverridePrice";
            this.btnOverridePrice.Size = new System.Drawing.Size(108, 28);
            this.btnOverridePrice.TabIndex = 18;
            this.btnOverridePrice.Text = "Override...";
            this.btnOverridePrice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnOverridePrice, "Override the rate of this ticket.");
            this.btnOverridePrice.UseVisualStyleBackColor = true;
            this.btnOverridePrice.Click += new System.EventHandler(this.btnOverridePrice_Click);
            // 
            // btnDiscardOverride
            // 
            this.btnDiscardOverride.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnDiscardOverride.Image = global::WeighbridgeModule.Properties.Resources.Trash;
            this.btnDiscardOverride.Location = new System.Drawing.Point(120, 120);
            this.btnDiscardOverride.Name = "btnDiscardOverride";
            this.btnDiscardOverride.Size = new System.Drawing.Size(96, 28);
            this.btnDiscardOverride.TabIndex = 19;
            this.btnDiscardOverride.Text = "Discard";
            this.btnDiscardOverride.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDiscardOverride, "Discard the overridden rate.");
            this.btnDiscardOverride.UseVisualStyleBackColor = true;
            this.btnDiscardOverride.Click += new System.EventHandler(this.btnDiscardOverride_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnRefresh.Image = global::WeighbridgeModule.Properties.Resources.Refresh;
            this.btnRefresh.Location = new System.Drawing.Point(220, 120);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(96, 28);
            this.btnRefresh.TabIndex = 20;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnRefresh, "Reload the price from the server and recalculate.");
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnDetails
            // 
            this.btnDetails.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnDetails.Image = global::WeighbridgeModule.Properties.Resources.Info;
            this.btnDetails.Location = new System.Drawing.Point(364, 120);
            this.btnDetails.Name = "btnDetails";
            this.btnDetails.Size = new System.Drawing.Size(96, 28);
            this.btnDetails.TabIndex = 21;
            this.btnDetails.Text = "Details...";
            this.btnDetails.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnDetails, "Show how the charge is calculated.");
            this.btnDetails.UseVisualStyleBackColor = true;
            this.btnDetails.Click += new System.EventHandler(this.btnDetails_Click);
            // 
            // labStatus
            // 
            this.labStatus.AutoEllipsis = true;
            this.labStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labStatus.Location = new System.Drawing.Point(0, 167);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(468, 24);
            this.labStatus.TabIndex = 22;
            this.labStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PriceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labStatus);
            this.Controls.Add(this.btnDetails);
            this.Controls.Add(this.btnRefresh);
            this.Controls.Add(this.btnDiscardOverride);
            this.Controls.Add(this.btnOverridePrice);
            this.Controls.Add(this.labGrandTotalIncTax);
            this.Controls.Add(this.labGrandTax);
            this.Controls.Add(this.labGrandTotalExcTax);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labExtraItemChargeIncTax);
            this.Controls.Add(this.labExtraItemTax);
            this.Controls.Add(this.labExtraItemChargeExcTax);
            this.Controls.Add(this.labExtraItemTitle);
            this.Controls.Add(this.labChargeIncTax);
            this.Controls.Add(this.labTax);
            this.Controls.Add(this.labChargeExcTax);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labIncTaxName);
            this.Controls.Add(this.labTaxName);
            this.Controls.Add(this.labExcTaxName);
            this.Controls.Add(this.labMinWeight);
            this.Controls.Add(this.labRate);
            this.Controls.Add(this.label1);
            this.Name = "PriceView";
            this.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.Size = new System.Drawing.Size(468, 191);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labRate;
        private System.Windows.Forms.Label labMinWeight;
        private System.Windows.Forms.Label labExcTaxName;
        private System.Windows.Forms.Label labTaxName;
        private System.Windows.Forms.Label labIncTaxName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labChargeExcTax;
        private System.Windows.Forms.Label labTax;
        private System.Windows.Forms.Label labChargeIncTax;
        private System.Windows.Forms.Label labExtraItemTitle;
        private System.Windows.Forms.Label labExtraItemChargeExcTax;
        private System.Windows.Forms.Label labExtraItemTax;
        private System.Windows.Forms.Label labExtraItemChargeIncTax;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labGrandTotalExcTax;
        private System.Windows.Forms.Label labGrandTax;
        private System.Windows.Forms.Label labGrandTotalIncTax;
        private System.Windows.Forms.Button btnOverridePrice;
        private System.Windows.Forms.Button btnDiscardOverride;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Button btnDetails;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
