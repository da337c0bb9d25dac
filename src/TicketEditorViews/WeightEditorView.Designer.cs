using System.ComponentModel;
using WeighbridgeModule.Properties;

namespace WeighbridgeModule.TicketEditorViews
{
    partial class WeightEditorView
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
            components = new Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WeightEditorView));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnTareWeight = new System.Windows.Forms.Button();
            this.btnModifyWeightOut = new System.Windows.Forms.Button();
            this.btnModifyWeightIn = new System.Windows.Forms.Button();
            this.txtWeightIn = new System.Windows.Forms.Label();
            this.labScaleIn = new System.Windows.Forms.Label();
            this.labScaleOut = new System.Windows.Forms.Label();
            this.labNetWeight = new System.Windows.Forms.Label();
            this.labWeightIn = new System.Windows.Forms.Label();
            this.btnUpdateWeightIn = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.btnUpdateWeightOut = new System.Windows.Forms.Button();
            this.labWeightOut = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.txtWeightOut = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.multiScaleView1 = new WeighbridgeModule.TicketEditorViews.MultiScaleView();
            this.labWeightInManual = new System.Windows.Forms.Label();
            this.labWeightOutManual = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.labWeightOutManual);
            this.panel2.Controls.Add(this.labWeightInManual);
            this.panel2.Controls.Add(this.btnTareWeight);
            this.panel2.Controls.Add(this.btnModifyWeightOut);
            this.panel2.Controls.Add(this.btnModifyWeightIn);
            this.panel2.Controls.Add(this.txtWeightIn);
            this.panel2.Controls.Add(this.labScaleIn);
            this.panel2.Controls.Add(this.labScaleOut);
            this.panel2.Controls.Add(this.labNetWeight);
            this.panel2.Controls.Add(this.labWeightIn);
            this.panel2.Controls.Add(this.btnUpdateWeightIn);
            this.panel2.Controls.Add(this.label14);
            this.panel2.Controls.Add(this.btnUpdateWeightOut);
            this.panel2.Controls.Add(this.labWeightOut);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.txtWeightOut);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 80);
            this.panel2.Margin = new System.Windows.Forms.Padding(2);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.panel2.Size = new System.Drawing.Size(444, 160);
            this.panel2.TabIndex = 0;
            // 
            // btnTareWeight
            // 
            this.btnTareWeight.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnTareWeight.Location = new System.Drawing.Point(126, 35);
            this.btnTareWeight.Margin = new System.Windows.Forms.Padding(2);
            this.btnTareWeight.Name = "btnTareWeight";
            this.btnTareWeight.Size = new System.Drawing.Size(76, 25);
            this.btnTareWeight.TabIndex = 64;
            this.btnTareWeight.Text = "21.35 t";
            this.btnTareWeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnTareWeight.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnTareWeight.UseVisualStyleBackColor = true;
            this.btnTareWeight.Click += new System.EventHandler(this.btnTareWeight_Click);
            // 
            // btnModifyWeightOut
            // 
            this.btnModifyWeightOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModifyWeightOut.Image = ((System.Drawing.Image)(resources.GetObject("btnModifyWeightOut.Image")));
            this.btnModifyWeightOut.Location = new System.Drawing.Point(411, 34);
            this.btnModifyWeightOut.Margin = new System.Windows.Forms.Padding(2);
            this.btnModifyWeightOut.Name = "btnModifyWeightOut";
            this.btnModifyWeightOut.Size = new System.Drawing.Size(31, 26);
            this.btnModifyWeightOut.TabIndex = 68;
            this.btnModifyWeightOut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnModifyWeightOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnModifyWeightOut.UseVisualStyleBackColor = true;
            this.btnModifyWeightOut.Click += new System.EventHandler(this.btnModifyWeightOut_Click);
            // 
            // btnModifyWeightIn
            // 
            this.btnModifyWeightIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModifyWeightIn.Image = ((System.Drawing.Image)(resources.GetObject("btnModifyWeightIn.Image")));
            this.btnModifyWeightIn.Location = new System.Drawing.Point(411, 5);
            this.btnModifyWeightIn.Margin = new System.Windows.Forms.Padding(2);
            this.btnModifyWeightIn.Name = "btnModifyWeightIn";
            this.btnModifyWeightIn.Size = new System.Drawing.Size(31, 26);
            this.btnModifyWeightIn.TabIndex = 67;
            this.btnModifyWeightIn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnModifyWeightIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnModifyWeightIn.UseVisualStyleBackColor = true;
            this.btnModifyWeightIn.Click += new System.EventHandler(this.btnModifyWeightIn_Click);
            // 
            // txtWeightIn
            // 
            this.txtWeightIn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWeightIn.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeightIn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtWeightIn.Location = new System.Drawing.Point(128, 7);
            this.txtWeightIn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.txtWeightIn.Name = "txtWeightIn";
            this.txtWeightIn.Size = new System.Drawing.Size(183, 25);
            this.txtWeightIn.TabIndex = 66;
            this.txtWeightIn.Text = "N/A";
            this.txtWeightIn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labScaleIn
            // 
            this.labScaleIn.AutoEllipsis = true;
            this.labScaleIn.BackColor = System.Drawing.Color.DarkGray;
            this.labScaleIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labScaleIn.ForeColor = System.Drawing.Color.White;
            this.labScaleIn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labScaleIn.Location = new System.Drawing.Point(2, 8);
            this.labScaleIn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labScaleIn.Name = "labScaleIn";
            this.labScaleIn.Size = new System.Drawing.Size(38, 25);
            this.labScaleIn.TabIndex = 62;
            this.labScaleIn.Text = "IN";
            this.labScaleIn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labScaleOut
            // 
            this.labScaleOut.AutoEllipsis = true;
            this.labScaleOut.BackColor = System.Drawing.Color.DarkGray;
            this.labScaleOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labScaleOut.ForeColor = System.Drawing.Color.White;
            this.labScaleOut.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labScaleOut.Location = new System.Drawing.Point(2, 37);
            this.labScaleOut.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labScaleOut.Name = "labScaleOut";
            this.labScaleOut.Size = new System.Drawing.Size(38, 25);
            this.labScaleOut.TabIndex = 63;
            this.labScaleOut.Text = "OUT";
            this.labScaleOut.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labNetWeight
            // 
            this.labNetWeight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labNetWeight.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labNetWeight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labNetWeight.Location = new System.Drawing.Point(128, 64);
            this.labNetWeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labNetWeight.Name = "labNetWeight";
            this.labNetWeight.Size = new System.Drawing.Size(183, 25);
            this.labNetWeight.TabIndex = 59;
            this.labNetWeight.Text = "N/A";
            this.labNetWeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labWeightIn
            // 
            this.labWeightIn.AutoEllipsis = true;
            this.labWeightIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWeightIn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labWeightIn.Image = global::WeighbridgeModule.Properties.Resources.WeightGross;
            this.labWeightIn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labWeightIn.Location = new System.Drawing.Point(44, 8);
            this.labWeightIn.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labWeightIn.Name = "labWeightIn";
            this.labWeightIn.Size = new System.Drawing.Size(76, 25);
            this.labWeightIn.TabIndex = 0;
            this.labWeightIn.Text = "Gross:";
            this.labWeightIn.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnUpdateWeightIn
            // 
            this.btnUpdateWeightIn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateWeightIn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateWeightIn.Location = new System.Drawing.Point(328, 5);
            this.btnUpdateWeightIn.Margin = new System.Windows.Forms.Padding(2);
            this.btnUpdateWeightIn.Name = "btnUpdateWeightIn";
            this.btnUpdateWeightIn.Size = new System.Drawing.Size(80, 26);
            this.btnUpdateWeightIn.TabIndex = 2;
            this.btnUpdateWeightIn.Text = "Update";
            this.btnUpdateWeightIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpdateWeightIn.UseVisualStyleBackColor = true;
            this.btnUpdateWeightIn.Click += new System.EventHandler(this.btnUpdateWeightIn_Click);
            // 
            // label14
            // 
            this.label14.AutoEllipsis = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label14.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label14.Location = new System.Drawing.Point(44, 68);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(76, 17);
            this.label14.TabIndex = 6;
            this.label14.Text = "Net:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnUpdateWeightOut
            // 
            this.btnUpdateWeightOut.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnUpdateWeightOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateWeightOut.Location = new System.Drawing.Point(328, 34);
            this.btnUpdateWeightOut.Margin = new System.Windows.Forms.Padding(2);
            this.btnUpdateWeightOut.Name = "btnUpdateWeightOut";
            this.btnUpdateWeightOut.Size = new System.Drawing.Size(80, 26);
            this.btnUpdateWeightOut.TabIndex = 5;
            this.btnUpdateWeightOut.Text = "Update";
            this.btnUpdateWeightOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnUpdateWeightOut.UseVisualStyleBackColor = true;
            this.btnUpdateWeightOut.Click += new System.EventHandler(this.btnUpdateWeightOut_Click);
            // 
            // labWeightOut
            // 
            this.labWeightOut.AutoEllipsis = true;
            this.labWeightOut.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWeightOut.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labWeightOut.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labWeightOut.Location = new System.Drawing.Point(44, 37);
            this.labWeightOut.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labWeightOut.Name = "labWeightOut";
            this.labWeightOut.Size = new System.Drawing.Size(76, 25);
            this.labWeightOut.TabIndex = 3;
            this.labWeightOut.Text = "Tare:";
            this.labWeightOut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label16.Location = new System.Drawing.Point(328, 68);
            this.label16.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(111, 17);
            this.label16.TabIndex = 27;
            this.label16.Text = "Tonne";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWeightOut
            // 
            this.txtWeightOut.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWeightOut.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtWeightOut.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.txtWeightOut.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.txtWeightOut.Location = new System.Drawing.Point(128, 36);
            this.txtWeightOut.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.txtWeightOut.Name = "txtWeightOut";
            this.txtWeightOut.Size = new System.Drawing.Size(183, 25);
            this.txtWeightOut.TabIndex = 65;
            this.txtWeightOut.Text = "N/A";
            this.txtWeightOut.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolTip1
            // 
            this.toolTip1.AutomaticDelay = 100;
            this.toolTip1.AutoPopDelay = 0;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 20;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.toolTip1.ToolTipTitle = "Warning";
            // 
            // multiScaleView1
            // 
            this.multiScaleView1.BackColor = System.Drawing.Color.Gray;
            this.multiScaleView1.Dock = System.Windows.Forms.DockStyle.Top;
            this.multiScaleView1.Location = new System.Drawing.Point(0, 0);
            this.multiScaleView1.Margin = new System.Windows.Forms.Padding(2);
            this.multiScaleView1.Name = "multiScaleView1";
            this.multiScaleView1.Selectable = false;
            this.multiScaleView1.Size = new System.Drawing.Size(444, 80);
            this.multiScaleView1.TabIndex = 37;
            // 
            // labWeightInManual
            // 
            this.labWeightInManual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labWeightInManual.AutoSize = true;
            this.labWeightInManual.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWeightInManual.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labWeightInManual.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labWeightInManual.Location = new System.Drawing.Point(306, 2);
            this.labWeightInManual.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labWeightInManual.Name = "labWeightInManual";
            this.labWeightInManual.Size = new System.Drawing.Size(20, 22);
            this.labWeightInManual.TabIndex = 69;
            this.labWeightInManual.Text = "*";
            this.labWeightInManual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labWeightInManual.Visible = false;
            // 
            // labWeightOutManual
            // 
            this.labWeightOutManual.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.labWeightOutManual.AutoSize = true;
            this.labWeightOutManual.Font = new System.Drawing.Font("Consolas", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labWeightOutManual.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.labWeightOutManual.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labWeightOutManual.Location = new System.Drawing.Point(306, 34);
            this.labWeightOutManual.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labWeightOutManual.Name = "labWeightOutManual";
            this.labWeightOutManual.Size = new System.Drawing.Size(20, 22);
            this.labWeightOutManual.TabIndex = 69;
            this.labWeightOutManual.Text = "*";
            this.labWeightOutManual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labWeightOutManual.Visible = false;
            // 
            // WeightEditorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.multiScaleView1);
            this.Name = "WeightEditorView";
            this.Size = new System.Drawing.Size(444, 240);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnTareWeight;
        private System.Windows.Forms.Button btnModifyWeightOut;
        private System.Windows.Forms.Button btnModifyWeightIn;
        private System.Windows.Forms.Label txtWeightIn;
        private System.Windows.Forms.Label labScaleIn;
        private System.Windows.Forms.Label labScaleOut;
        private System.Windows.Forms.Label labNetWeight;
        private System.Windows.Forms.Label labWeightIn;
        private System.Windows.Forms.Button btnUpdateWeightIn;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnUpdateWeightOut;
        private System.Windows.Forms.Label labWeightOut;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label txtWeightOut;
        private WeighbridgeModule.TicketEditorViews.MultiScaleView multiScaleView1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label labWeightOutManual;
        private System.Windows.Forms.Label labWeightInManual;
        #endregion
    }
}
