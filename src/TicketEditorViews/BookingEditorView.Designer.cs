namespace WeighbridgeModule.TicketEditorViews
{
    partial class BookingEditorView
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
            this.label1 = new System.Windows.Forms.Label();
            this.cboBooking = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCustomerNum = new System.Windows.Forms.TextBox();
            this.txtCustomerName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCustomerAddress = new System.Windows.Forms.TextBox();
            this.labPONumber = new System.Windows.Forms.Label();
            this.txtPONumber = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboSuburb = new System.Windows.Forms.ComboBox();
            this.labMessage = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Booking:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboBooking
            // 
            this.cboBooking.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboBooking.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBooking.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboBooking.Location = new System.Drawing.Point(88, 6);
            this.cboBooking.Name = "cboBooking";
            this.cboBooking.Size = new System.Drawing.Size(298, 24);
            this.cboBooking.TabIndex = 1;
            this.cboBooking.SelectedIndexChanged += new System.EventHandler(this.cboBooking_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(4, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(80, 24);
            this.label2.TabIndex = 2;
            this.label2.Text = "Customer:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCustomerNum
            // 
            this.txtCustomerNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCustomerNum.Location = new System.Drawing.Point(88, 35);
            this.txtCustomerNum.Name = "txtCustomerNum";
            this.txtCustomerNum.Size = new System.Drawing.Size(70, 22);
            this.txtCustomerNum.TabIndex = 3;
            this.toolTip1.SetToolTip(this.txtCustomerNum, "Customer number");
            this.txtCustomerNum.Validated += new System.EventHandler(this.txtCustomerNum_Validated);
            // 
            // txtCustomerName
            // 
            this.txtCustomerName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCustomerName.Location = new System.Drawing.Point(162, 35);
            this.txtCustomerName.Name = "txtCustomerName";
            this.txtCustomerName.ReadOnly = true;
            this.txtCustomerName.Size = new System.Drawing.Size(224, 22);
            this.txtCustomerName.TabIndex = 4;
            this.txtCustomerName.TabStop = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label3.ForeColor = System.Drawing.Color.Gray;
            this.label3.Location = new System.Drawing.Point(4, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 24);
            this.label3.TabIndex = 5;
            this.label3.Text = "Address:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtCustomerAddress
            // 
            this.txtCustomerAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomerAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtCustomerAddress.Location = new System.Drawing.Point(88, 63);
            this.txtCustomerAddress.Multiline = true;
            this.txtCustomerAddress.Name = "txtCustomerAddress";
            this.txtCustomerAddress.ReadOnly = true;
            this.txtCustomerAddress.Size = new System.Drawing.Size(298, 36);
            this.txtCustomerAddress.TabIndex = 6;
            this.txtCustomerAddress.TabStop = false;
            // 
            // labPONumber
            // 
            this.labPONumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labPONumber.ForeColor = System.Drawing.Color.Gray;
            this.labPONumber.Location = new System.Drawing.Point(4, 103);
            this.labPONumber.Name = "labPONumber";
            this.labPONumber.Size = new System.Drawing.Size(80, 24);
            this.labPONumber.TabIndex = 7;
            this.labPONumber.Text = "PO #:";
            this.labPONumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPONumber
            // 
            this.txtPONumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtPONumber.Location = new System.Drawing.Point(88, 104);
            this.txtPONumber.Name = "txtPONumber";
            this.txtPONumber.Size = new System.Drawing.Size(110, 22);
            this.txtPONumber.TabIndex = 8;
            this.txtPONumber.Validated += new System.EventHandler(this.txtPONumber_Validated);
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label5.ForeColor = System.Drawing.Color.Gray;
            this.label5.Location = new System.Drawing.Point(204, 103);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 24);
            this.label5.TabIndex = 9;
            this.label5.Text = "Suburb:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboSuburb
            // 
            this.cboSuburb.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSuburb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSuburb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cboSuburb.Location = new System.Drawing.Point(262, 103);
            this.cboSuburb.Name = "cboSuburb";
            this.cboSuburb.Size = new System.Drawing.Size(124, 24);
            this.cboSuburb.TabIndex = 10;
            this.cboSuburb.SelectedIndexChanged += new System.EventHandler(this.cboSuburb_SelectedIndexChanged);
            // 
            // labMessage
            // 
            this.labMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labMessage.AutoEllipsis = true;
            this.labMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMessage.Location = new System.Drawing.Point(4, 132);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(382, 24);
            this.labMessage.TabIndex = 11;
            this.labMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BookingEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labMessage);
            this.Controls.Add(this.cboSuburb);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPONumber);
            this.Controls.Add(this.labPONumber);
            this.Controls.Add(this.txtCustomerAddress);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtCustomerName);
            this.Controls.Add(this.txtCustomerNum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboBooking);
            this.Controls.Add(this.label1);
            this.Name = "BookingEditorView";
            this.Size = new System.Drawing.Size(390, 161);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cboBooking;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtCustomerNum;
        private System.Windows.Forms.TextBox txtCustomerName;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCustomerAddress;
        private System.Windows.Forms.Label labPONumber;
        private System.Windows.Forms.TextBox txtPONumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboSuburb;
        private System.Windows.Forms.Label labMessage;
        private System.Windows.Forms.ToolTip toolTip1;
    }
}
