namespace WeighbridgeModule.TicketEditorViews
{
    partial class PaymentForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labTicketNum = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labTotal = new System.Windows.Forms.Label();
            this.labVoucher = new System.Windows.Forms.Label();
            this.txtVoucher = new System.Windows.Forms.TextBox();
            this.radVoucherAmount = new System.Windows.Forms.RadioButton();
            this.radVoucherPercent = new System.Windows.Forms.RadioButton();
            this.labCash = new System.Windows.Forms.Label();
            this.txtCash = new System.Windows.Forms.TextBox();
            this.labCard = new System.Windows.Forms.Label();
            this.txtCard = new System.Windows.Forms.TextBox();
            this.labRemaining = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labTicketNum
            // 
            this.labTicketNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labTicketNum.Location = new System.Drawing.Point(12, 12);
            this.labTicketNum.Name = "labTicketNum";
            this.labTicketNum.Size = new System.Drawing.Size(376, 20);
            this.labTicketNum.TabIndex = 0;
            this.labTicketNum.Text = "Ticket #";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(12, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "Total (inc. tax):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labTotal
            // 
            this.labTotal.Font = new System.Drawing.Font("Consolas", 18F, System.Drawing.FontStyle.Bold);
            this.labTotal.Location = new System.Drawing.Point(150, 40);
            this.labTotal.Name = "labTotal";
            this.labTotal.Size = new System.Drawing.Size(238, 32);
            this.labTotal.TabIndex = 2;
            this.labTotal.Text = "$0.00";
            this.labTotal.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labVoucher
            // 
            this.labVoucher.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labVoucher.Image = global::WeighbridgeModule.Properties.Resources.PayByVoucher;
            this.labVoucher.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labVoucher.Location = new System.Drawing.Point(12, 86);
            this.labVoucher.Name = "labVoucher";
            this.labVoucher.Size = new System.Drawing.Size(130, 30);
            this.labVoucher.TabIndex = 3;
            this.labVoucher.Text = "&Voucher:";
            this.labVoucher.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVoucher
            // 
            this.txtVoucher.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtVoucher.Location = new System.Drawing.Point(150, 88);
            this.txtVoucher.Name = "txtVoucher";
            this.txtVoucher.Size = new System.Drawing.Size(130, 26);
            this.txtVoucher.TabIndex = 4;
            this.txtVoucher.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtVoucher.TextChanged += new System.EventHandler(this.UpdatePayment);
            // 
            // radVoucherAmount
            // 
            this.radVoucherAmount.Checked = true;
            this.radVoucherAmount.Location = new System.Drawing.Point(290, 90);
            this.radVoucherAmount.Name = "radVoucherAmount";
            this.radVoucherAmount.Size = new System.Drawing.Size(40, 22);
            this.radVoucherAmount.TabIndex = 5;
            this.radVoucherAmount.TabStop = true;
            this.radVoucherAmount.Text = "$";
            this.radVoucherAmount.CheckedChanged += new System.EventHandler(this.UpdatePayment);
            // 
            // radVoucherPercent
            // 
            this.radVoucherPercent.Location = new System.Drawing.Point(336, 90);
            this.radVoucherPercent.Name = "radVoucherPercent";
            this.radVoucherPercent.Size = new System.Drawing.Size(45, 22);
            this.radVoucherPercent.TabIndex = 6;
            this.radVoucherPercent.Text = "%";
            // 
            // labCash
            // 
            this.labCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labCash.Image = global::WeighbridgeModule.Properties.Resources.PayByCash;
            this.labCash.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labCash.Location = new System.Drawing.Point(12, 124);
            this.labCash.Name = "labCash";
            this.labCash.Size = new System.Drawing.Size(130, 30);
            this.labCash.TabIndex = 7;
            this.labCash.Text = "C&ash:";
            this.labCash.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCash
            // 
            this.txtCash.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtCash.Location = new System.Drawing.Point(150, 126);
            this.txtCash.Name = "txtCash";
            this.txtCash.Size = new System.Drawing.Size(130, 26);
            this.txtCash.TabIndex = 8;
            this.txtCash.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCash.TextChanged += new System.EventHandler(this.UpdatePayment);
            // 
            // labCard
            // 
            this.labCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labCard.Image = global::WeighbridgeModule.Properties.Resources.PayByCard;
            this.labCard.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labCard.Location = new System.Drawing.Point(12, 162);
            this.labCard.Name = "labCard";
            this.labCard.Size = new System.Drawing.Size(130, 30);
            this.labCard.TabIndex = 9;
            this.labCard.Text = "Ca&rd:";
            this.labCard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCard
            // 
            this.txtCard.Font = new System.Drawing.Font("Consolas", 12F);
            this.txtCard.Location = new System.Drawing.Point(150, 164);
            this.txtCard.Name = "txtCard";
            this.txtCard.Size = new System.Drawing.Size(130, 26);
            this.txtCard.TabIndex = 10;
            this.txtCard.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtCard.TextChanged += new System.EventHandler(this.UpdatePayment);
            // 
            // labRemaining
            // 
            this.labRemaining.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labRemaining.Location = new System.Drawing.Point(150, 202);
            this.labRemaining.Name = "labRemaining";
            this.labRemaining.Size = new System.Drawing.Size(238, 22);
            this.labRemaining.TabIndex = 11;
            this.labRemaining.Text = "Remaining:";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnOK.Image = global::WeighbridgeModule.Properties.Resources.Pay;
            this.btnOK.Location = new System.Drawing.Point(188, 246);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(100, 37);
            this.btnOK.TabIndex = 12;
            this.btnOK.Text = "&Pay";
            this.btnOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnCancel.Location = new System.Drawing.Point(296, 246);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(92, 37);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            // 
            // PaymentForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 295);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labRemaining);
            this.Controls.Add(this.txtCard);
            this.Controls.Add(this.labCard);
            this.Controls.Add(this.txtCash);
            this.Controls.Add(this.labCash);
            this.Controls.Add(this.radVoucherPercent);
            this.Controls.Add(this.radVoucherAmount);
            this.Controls.Add(this.txtVoucher);
            this.Controls.Add(this.labVoucher);
            this.Controls.Add(this.labTotal);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labTicketNum);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PaymentForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Payment";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labTicketNum;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labTotal;
        private System.Windows.Forms.Label labVoucher;
        private System.Windows.Forms.TextBox txtVoucher;
        private System.Windows.Forms.RadioButton radVoucherAmount;
        private System.Windows.Forms.RadioButton radVoucherPercent;
        private System.Windows.Forms.Label labCash;
        private System.Windows.Forms.TextBox txtCash;
        private System.Windows.Forms.Label labCard;
        private System.Windows.Forms.TextBox txtCard;
        private System.Windows.Forms.Label labRemaining;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
