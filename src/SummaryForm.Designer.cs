namespace WeighbridgeModule
{
    partial class SummaryForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labDate = new System.Windows.Forms.Label();
            this.listViewPayments = new System.Windows.Forms.ListView();
            this.colTicketNum = new System.Windows.Forms.ColumnHeader();
            this.colTime = new System.Windows.Forms.ColumnHeader();
            this.colTruck = new System.Windows.Forms.ColumnHeader();
            this.colCustomer = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colCash = new System.Windows.Forms.ColumnHeader();
            this.colCard = new System.Windows.Forms.ColumnHeader();
            this.colVoucher = new System.Windows.Forms.ColumnHeader();
            this.colTotal = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.labCash = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labCard = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labVoucher = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labTotal = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labDate
            // 
            this.labDate.AutoSize = true;
            this.labDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labDate.Location = new System.Drawing.Point(12, 12);
            this.labDate.Name = "labDate";
            this.labDate.Size = new System.Drawing.Size(70, 16);
            this.labDate.TabIndex = 0;
            this.labDate.Text = "Payments";
            // 
            // listViewPayments
            // 
            this.listViewPayments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewPayments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colTicketNum,
            this.colTime,
            this.colTruck,
            this.colCustomer,
            this.colStatus,
            this.colCash,
            this.colCard,
            this.colVoucher,
            this.colTotal});
            this.listViewPayments.FullRowSelect = true;
            this.listViewPayments.HideSelection = false;
            this.listViewPayments.Location = new System.Drawing.Point(12, 36);
            this.listViewPayments.Name = "listViewPayments";
            this.listViewPayments.Size = new System.Drawing.Size(760, 300);
            this.listViewPayments.TabIndex = 1;
            this.listViewPayments.UseCompatibleStateImageBehavior = false;
            this.listViewPayments.View = System.Windows.Forms.View.Details;
            // 
            // colTicketNum
            // 
            this.colTicketNum.Text = "Ticket #";
            this.colTicketNum.Width = 80;
            // 
            // colTime
            // 
            this.colTime.Text = "Time";
            this.colTime.Width = 60;
            // 
            // colTruck
            // 
            this.colTruck.Text = "Truck";
            this.colTruck.Width = 80;
            // 
            // colCustomer
            // 
            this.colCustomer.Text = "Customer";
            this.colCustomer.Width = 170;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Status";
            this.colStatus.Width = 80;
            // 
            // colCash
            // 
            this.colCash.Text = "Cash";
            this.colCash.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colCash.Width = 70;
            // 
            // colCard
            // 
            this.colCard.Text = "Card";
            this.colCard.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colCard.Width = 70;
            // 
            // colVoucher
            // 
            this.colVoucher.Text = "Voucher";
            this.colVoucher.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colVoucher.Width = 70;
            // 
            // colTotal
            // 
            this.colTotal.Text = "Total paid";
            this.colTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.colTotal.Width = 75;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 352);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Cash:";
            // 
            // labCash
            // 
            this.labCash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCash.Location = new System.Drawing.Point(60, 350);
            this.labCash.Name = "labCash";
            this.labCash.Size = new System.Drawing.Size(100, 16);
            this.labCash.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(170, 352);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Card:";
            // 
            // labCard
            // 
            this.labCard.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labCard.Location = new System.Drawing.Point(210, 350);
            this.labCard.Name = "labCard";
            this.labCard.Size = new System.Drawing.Size(100, 16);
            this.labCard.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(320, 352);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Voucher:";
            // 
            // labVoucher
            // 
            this.labVoucher.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labVoucher.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labVoucher.Location = new System.Drawing.Point(376, 350);
            this.labVoucher.Name = "labVoucher";
            this.labVoucher.Size = new System.Drawing.Size(100, 16);
            this.labVoucher.TabIndex = 7;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(486, 352);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(58, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Total paid:";
            // 
            // labTotal
            // 
            this.labTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTotal.Location = new System.Drawing.Point(550, 350);
            this.labTotal.Name = "labTotal";
            this.labTotal.Size = new System.Drawing.Size(100, 16);
            this.labTotal.TabIndex = 9;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(684, 344);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 28);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // SummaryForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(784, 384);
            this.Controls.Add(this.labDate);
            this.Controls.Add(this.listViewPayments);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labCash);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labCard);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.labVoucher);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labTotal);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "SummaryForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Daily payment summary";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labDate;
        private System.Windows.Forms.ListView listViewPayments;
        private System.Windows.Forms.ColumnHeader colTicketNum;
        private System.Windows.Forms.ColumnHeader colTime;
        private System.Windows.Forms.ColumnHeader colTruck;
        private System.Windows.Forms.ColumnHeader colCustomer;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colCash;
        private System.Windows.Forms.ColumnHeader colCard;
        private System.Windows.Forms.ColumnHeader colVoucher;
        private System.Windows.Forms.ColumnHeader colTotal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labCash;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labCard;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labVoucher;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labTotal;
        private System.Windows.Forms.Button btnClose;
    }
}
