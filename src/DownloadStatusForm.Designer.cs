namespace WeighbridgeModule
{
    partial class DownloadStatusForm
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
            this.labSummary = new System.Windows.Forms.Label();
            this.listViewDatasets = new System.Windows.Forms.ListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colCritical = new System.Windows.Forms.ColumnHeader();
            this.colState = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colLastError = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labSummary
            // 
            this.labSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labSummary.AutoEllipsis = true;
            this.labSummary.Location = new System.Drawing.Point(12, 12);
            this.labSummary.Name = "labSummary";
            this.labSummary.Size = new System.Drawing.Size(660, 16);
            this.labSummary.TabIndex = 0;
            // 
            // listViewDatasets
            // 
            this.listViewDatasets.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewDatasets.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colCritical,
            this.colState,
            this.colStatus,
            this.colLastError});
            this.listViewDatasets.FullRowSelect = true;
            this.listViewDatasets.Location = new System.Drawing.Point(12, 34);
            this.listViewDatasets.Name = "listViewDatasets";
            this.listViewDatasets.Size = new System.Drawing.Size(660, 220);
            this.listViewDatasets.TabIndex = 1;
            this.listViewDatasets.UseCompatibleStateImageBehavior = false;
            this.listViewDatasets.View = System.Windows.Forms.View.Details;
            // 
            // colName
            // 
            this.colName.Text = "Dataset";
            this.colName.Width = 110;
            // 
            // colCritical
            // 
            this.colCritical.Text = "Critical";
            this.colCritical.Width = 50;
            // 
            // colState
            // 
            this.colState.Text = "State";
            this.colState.Width = 80;
            // 
            // colStatus
            // 
            this.colStatus.Text = "Progress";
            this.colStatus.Width = 180;
            // 
            // colLastError
            // 
            this.colLastError.Text = "Last error";
            this.colLastError.Width = 210;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(584, 262);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 28);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // DownloadStatusForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(684, 302);
            this.Controls.Add(this.labSummary);
            this.Controls.Add(this.listViewDatasets);
            this.Controls.Add(this.btnClose);
            this.MinimizeBox = false;
            this.Name = "DownloadStatusForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dataset status";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labSummary;
        private System.Windows.Forms.ListView listViewDatasets;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colCritical;
        private System.Windows.Forms.ColumnHeader colState;
        private System.Windows.Forms.ColumnHeader colStatus;
        private System.Windows.Forms.ColumnHeader colLastError;
        private System.Windows.Forms.Button btnClose;
    }
}
