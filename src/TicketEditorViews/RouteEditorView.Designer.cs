namespace WeighbridgeModule.TicketEditorViews
{
    partial class RouteEditorView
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
            this.listRoutes = new System.Windows.Forms.ListView();
            this.colRouteNum = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colRouteDate = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.colServiceCode = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.labMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // listRoutes
            // 
            this.listRoutes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRouteNum,
            this.colRouteDate,
            this.colServiceCode});
            this.listRoutes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listRoutes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.listRoutes.FullRowSelect = true;
            this.listRoutes.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listRoutes.HideSelection = false;
            this.listRoutes.Location = new System.Drawing.Point(0, 0);
            this.listRoutes.MultiSelect = false;
            this.listRoutes.Name = "listRoutes";
            this.listRoutes.Size = new System.Drawing.Size(390, 137);
            this.listRoutes.TabIndex = 0;
            this.listRoutes.UseCompatibleStateImageBehavior = false;
            this.listRoutes.View = System.Windows.Forms.View.Details;
            // 
            // colRouteNum
            // 
            this.colRouteNum.Text = "Route #";
            this.colRouteNum.Width = 110;
            // 
            // colRouteDate
            // 
            this.colRouteDate.Text = "Date";
            this.colRouteDate.Width = 110;
            // 
            // colServiceCode
            // 
            this.colServiceCode.Text = "Service";
            this.colServiceCode.Width = 140;
            // 
            // labMessage
            // 
            this.labMessage.AutoEllipsis = true;
            this.labMessage.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labMessage.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMessage.Location = new System.Drawing.Point(0, 137);
            this.labMessage.Name = "labMessage";
            this.labMessage.Size = new System.Drawing.Size(390, 24);
            this.labMessage.TabIndex = 1;
            this.labMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labMessage.Visible = false;
            // 
            // RouteEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listRoutes);
            this.Controls.Add(this.labMessage);
            this.Name = "RouteEditorView";
            this.Size = new System.Drawing.Size(390, 161);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView listRoutes;
        private System.Windows.Forms.ColumnHeader colRouteNum;
        private System.Windows.Forms.ColumnHeader colRouteDate;
        private System.Windows.Forms.ColumnHeader colServiceCode;
        private System.Windows.Forms.Label labMessage;
    }
}
