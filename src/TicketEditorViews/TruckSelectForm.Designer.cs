namespace WeighbridgeModule.TicketEditorViews
{
    partial class TruckSelectForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtTruckNum = new System.Windows.Forms.TextBox();
            this.btnSearchServer = new System.Windows.Forms.Button();
            this.listViewTrucks = new System.Windows.Forms.ListView();
            this.colTruckNum = new System.Windows.Forms.ColumnHeader();
            this.colPlateNum = new System.Windows.Forms.ColumnHeader();
            this.colClass = new System.Windows.Forms.ColumnHeader();
            this.colTare = new System.Windows.Forms.ColumnHeader();
            this.colCustomer = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(132, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "&Truck or plate num:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTruckNum
            // 
            this.txtTruckNum.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtTruckNum.Location = new System.Drawing.Point(150, 12);
            this.txtTruckNum.Name = "txtTruckNum";
            this.txtTruckNum.Size = new System.Drawing.Size(190, 26);
            this.txtTruckNum.TabIndex = 1;
            this.txtTruckNum.TextChanged += new System.EventHandler(this.txtTruckNum_TextChanged);
            // 
            // btnSearchServer
            // 
            this.btnSearchServer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearchServer.Image = global::WeighbridgeModule.Properties.Resources.Search;
            this.btnSearchServer.Location = new System.Drawing.Point(346, 10);
            this.btnSearchServer.Name = "btnSearchServer";
            this.btnSearchServer.Size = new System.Drawing.Size(122, 30);
            this.btnSearchServer.TabIndex = 2;
            this.btnSearchServer.Text = "Search &server";
            this.btnSearchServer.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSearchServer.Click += new System.EventHandler(this.btnSearchServer_Click);
            // 
            // listViewTrucks
            // 
            this.listViewTrucks.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewTrucks.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTruckNum,
            this.colPlateNum,
            this.colClass,
            this.colTare,
            this.colCustomer});
            this.listViewTrucks.FullRowSelect = true;
            this.listViewTrucks.HideSelection = false;
            this.listViewTrucks.Location = new System.Drawing.Point(12, 48);
            this.listViewTrucks.MultiSelect = false;
            this.listViewTrucks.Name = "listViewTrucks";
            this.listViewTrucks.Size = new System.Drawing.Size(456, 252);
            this.listViewTrucks.TabIndex = 3;
            this.listViewTrucks.UseCompatibleStateImageBehavior = false;
            this.listViewTrucks.View = System.Windows.Forms.View.Details;
            this.listViewTrucks.SelectedIndexChanged += new System.EventHandler(this.listViewTrucks_SelectedIndexChanged);
            this.listViewTrucks.DoubleClick += new System.EventHandler(this.listViewTrucks_DoubleClick);
            // 
            // colTruckNum
            // 
            this.colTruckNum.Text = "Truck";
            this.colTruckNum.Width = 90;
            // 
            // colPlateNum
            // 
            this.colPlateNum.Text = "Plate";
            this.colPlateNum.Width = 90;
            // 
            // colClass
            // 
            this.colClass.Text = "Class";
            this.colClass.Width = 60;
            // 
            // colTare
            // 
            this.colTare.Text = "Tare";
            this.colTare.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colTare.Width = 90;
            // 
            // colCustomer
            // 
            this.colCustomer.Text = "Customer";
            this.colCustomer.Width = 90;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Enabled = false;
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnOK.Location = new System.Drawing.Point(276, 311);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(92, 37);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnCancel.Location = new System.Drawing.Point(376, 311);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 37);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // TruckSelectForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 360);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.listViewTrucks);
            this.Controls.Add(this.btnSearchServer);
            this.Controls.Add(this.txtTruckNum);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(400, 250);
            this.Name = "TruckSelectForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Truck";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtTruckNum;
        private System.Windows.Forms.Button btnSearchServer;
        private System.Windows.Forms.ListView listViewTrucks;
        private System.Windows.Forms.ColumnHeader colTruckNum;
        private System.Windows.Forms.ColumnHeader colPlateNum;
        private System.Windows.Forms.ColumnHeader colClass;
        private System.Windows.Forms.ColumnHeader colTare;
        private System.Windows.Forms.ColumnHeader colCustomer;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
