namespace WeighbridgeModule.TicketEditorViews
{
    partial class TicketEditor
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TicketEditor));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labTicketNum = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labCreateTime = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.labTruckNum = new System.Windows.Forms.Label();
            this.txtComments = new System.Windows.Forms.TextBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnExtraItemList = new System.Windows.Forms.Button();
            this.btnAddExtraItem = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnMakeCorrection = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnPay = new System.Windows.Forms.Button();
            this.btnComplete = new System.Windows.Forms.Button();
            this.btnMore = new System.Windows.Forms.Button();
            this.label23 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.haulerEditor = new WeighbridgeModule.TicketEditorViews.HaulerEditorView();
            this.panelReference = new System.Windows.Forms.Panel();
            this.routeEditor = new WeighbridgeModule.TicketEditorViews.RouteEditorView();
            this.bookingEditor = new WeighbridgeModule.TicketEditorViews.BookingEditorView();
            this.panel2 = new System.Windows.Forms.Panel();
            this.radRoute = new System.Windows.Forms.RadioButton();
            this.radBooking = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.panelWeight = new System.Windows.Forms.Panel();
            this.weightEditor = new WeighbridgeModule.TicketEditorViews.WeightEditorView();
            this.labPicturesTitle = new System.Windows.Forms.Label();
            this.panelLegislation = new System.Windows.Forms.Panel();
            this.label8 = new System.Windows.Forms.Label();
            this.txtWasteflowNum = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.labUpdateTime = new System.Windows.Forms.Label();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuDeleteTicket = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel7 = new System.Windows.Forms.Panel();
            this.pictureListView1 = new WeighbridgeModule.PictureViews.PictureListView();
            this.panel8 = new System.Windows.Forms.Panel();
            this.priceView = new WeighbridgeModule.TicketEditorViews.PriceView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.labTruckTareWeight = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.panelTop = new System.Windows.Forms.Panel();
            this.btnModifyDate = new System.Windows.Forms.Button();
            this.btnModifyTruckNum = new System.Windows.Forms.Button();
            this.labStatus = new System.Windows.Forms.Label();
            this.btnLogs = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.panelBottom.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panelReference.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelWeight.SuspendLayout();
            this.panelLegislation.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label1.ForeColor = System.Drawing.Color.Gray;
            this.label1.Location = new System.Drawing.Point(511, 4);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "Truck Num:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label2.ForeColor = System.Drawing.Color.Gray;
            this.label2.Location = new System.Drawing.Point(4, 4);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Ticket #";
            // 
            // labTicketNum
            // 
            this.labTicketNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labTicketNum.ForeColor = System.Drawing.Color.Black;
            this.labTicketNum.Location = new System.Drawing.Point(71, 4);
            this.labTicketNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labTicketNum.Name = "labTicketNum";
            this.labTicketNum.Size = new System.Drawing.Size(79, 16);
            this.labTicketNum.TabIndex = 3;
            this.labTicketNum.Text = "1234567";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label4.ForeColor = System.Drawing.Color.Gray;
            this.label4.Location = new System.Drawing.Point(182, 4);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(67, 16);
            this.label4.TabIndex = 4;
            this.label4.Text = "Created:";
            // 
            // labCreateTime
            // 
            this.labCreateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labCreateTime.ForeColor = System.Drawing.Color.Black;
            this.labCreateTime.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.labCreateTime.Location = new System.Drawing.Point(253, 4);
            this.labCreateTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labCreateTime.Name = "labCreateTime";
            this.labCreateTime.Size = new System.Drawing.Size(134, 16);
            this.labCreateTime.TabIndex = 5;
            this.labCreateTime.Text = "31/03/2015 12:23pm";
            this.labCreateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label7.ForeColor = System.Drawing.Color.Gray;
            this.label7.Location = new System.Drawing.Point(4, 42);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(58, 16);
            this.label7.TabIndex = 6;
            this.label7.Text = "Status:";
            // 
            // labTruckNum
            // 
            this.labTruckNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labTruckNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.labTruckNum.ForeColor = System.Drawing.Color.Black;
            this.labTruckNum.Location = new System.Drawing.Point(612, 4);
            this.labTruckNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labTruckNum.Name = "labTruckNum";
            this.labTruckNum.Size = new System.Drawing.Size(118, 16);
            this.labTruckNum.TabIndex = 8;
            this.labTruckNum.Text = "ABC123";
            // 
            // txtComments
            // 
            this.txtComments.AcceptsReturn = true;
            this.txtComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtComments.Location = new System.Drawing.Point(0, 19);
            this.txtComments.Margin = new System.Windows.Forms.Padding(2);
            this.txtComments.Multiline = true;
            this.txtComments.Name = "txtComments";
            this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComments.Size = new System.Drawing.Size(468, 59);
            this.txtComments.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Left;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnCancel.Location = new System.Drawing.Point(7, 4);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(120, 30);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.button2_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnExtraItemList);
            this.panelBottom.Controls.Add(this.btnAddExtraItem);
            this.panelBottom.Controls.Add(this.panel1);
            this.panelBottom.Controls.Add(this.btnMakeCorrection);
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnSave);
            this.panelBottom.Controls.Add(this.btnPay);
            this.panelBottom.Controls.Add(this.btnComplete);
            this.panelBottom.Controls.Add(this.btnMore);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 521);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(2);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Padding = new System.Windows.Forms.Padding(7, 4, 7, 4);
            this.panelBottom.Size = new System.Drawing.Size(879, 38);
            this.panelBottom.TabIndex = 6;
            // 
            // btnExtraItemList
            // 
            this.btnExtraItemList.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnExtraItemList.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnExtraItemList.Location = new System.Drawing.Point(137, 4);
            this.btnExtraItemList.Margin = new System.Windows.Forms.Padding(2);
            this.btnExtraItemList.Name = "btnExtraItemList";
            this.btnExtraItemList.Size = new System.Drawing.Size(120, 30);
            this.btnExtraItemList.TabIndex = 8;
            this.btnExtraItemList.Text = "Extra Items (0)";
            this.btnExtraItemList.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnExtraItemList, "Show Extra Item list");
            this.btnExtraItemList.UseVisualStyleBackColor = true;
            this.btnExtraItemList.Click += new System.EventHandler(this.btnExtraItemList_Click);
            // 
            // btnAddExtraItem
            // 
            this.btnAddExtraItem.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnAddExtraItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnAddExtraItem.Image = global::WeighbridgeModule.Properties.Resources.Plus;
            this.btnAddExtraItem.Location = new System.Drawing.Point(257, 4);
            this.btnAddExtraItem.Name = "btnAddExtraItem";
            this.btnAddExtraItem.Size = new System.Drawing.Size(71, 30);
            this.btnAddExtraItem.TabIndex = 7;
            this.btnAddExtraItem.Text = "Add";
            this.btnAddExtraItem.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnAddExtraItem, "Add an Extra Item");
            this.btnAddExtraItem.UseVisualStyleBackColor = true;
            this.btnAddExtraItem.Click += new System.EventHandler(this.btnAddExtraItem_Click);
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(328, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(19, 30);
            this.panel1.TabIndex = 9;
            // 
            // btnMakeCorrection
            // 
            this.btnMakeCorrection.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnMakeCorrection.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnMakeCorrection.Image = global::WeighbridgeModule.Properties.Resources.Edit;
            this.btnMakeCorrection.Location = new System.Drawing.Point(347, 4);
            this.btnMakeCorrection.Margin = new System.Windows.Forms.Padding(2);
            this.btnMakeCorrection.Name = "btnMakeCorrection";
            this.btnMakeCorrection.Size = new System.Drawing.Size(120, 30);
            this.btnMakeCorrection.TabIndex = 6;
            this.btnMakeCorrection.Text = "Correction";
            this.btnMakeCorrection.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMakeCorrection.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnMakeCorrection, "Make corrections to some important fields.");
            this.btnMakeCorrection.UseVisualStyleBackColor = true;
            this.btnMakeCorrection.Click += new System.EventHandler(this.menuMakeCorrection_Click);
            // 
            // btnSave
            // 
            this.btnSave.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnSave.Image = global::WeighbridgeModule.Properties.Resources.Save;
            this.btnSave.Location = new System.Drawing.Point(467, 4);
            this.btnSave.Margin = new System.Windows.Forms.Padding(2);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(120, 30);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "&Save";
            this.btnSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnPay
            // 
            this.btnPay.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnPay.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnPay.Image = global::WeighbridgeModule.Properties.Resources.Pay;
            this.btnPay.Location = new System.Drawing.Point(587, 4);
            this.btnPay.Margin = new System.Windows.Forms.Padding(2);
            this.btnPay.Name = "btnPay";
            this.btnPay.Size = new System.Drawing.Size(120, 30);
            this.btnPay.TabIndex = 10;
            this.btnPay.Text = "&Pay";
            this.btnPay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPay.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPay.UseVisualStyleBackColor = true;
            this.btnPay.Click += new System.EventHandler(this.btnPay_Click);
            // 
            // btnComplete
            // 
            this.btnComplete.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnComplete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnComplete.Image = global::WeighbridgeModule.Properties.Resources.Complete;
            this.btnComplete.Location = new System.Drawing.Point(707, 4);
            this.btnComplete.Margin = new System.Windows.Forms.Padding(2);
            this.btnComplete.Name = "btnComplete";
            this.btnComplete.Size = new System.Drawing.Size(120, 30);
            this.btnComplete.TabIndex = 3;
            this.btnComplete.Text = "Compl&ete";
            this.btnComplete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnComplete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnComplete.UseVisualStyleBackColor = true;
            this.btnComplete.Click += new System.EventHandler(this.btnComplete_Click);
            // 
            // btnMore
            // 
            this.btnMore.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnMore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnMore.Image = global::WeighbridgeModule.Properties.Resources.Menu;
            this.btnMore.Location = new System.Drawing.Point(827, 4);
            this.btnMore.Margin = new System.Windows.Forms.Padding(2);
            this.btnMore.Name = "btnMore";
            this.btnMore.Size = new System.Drawing.Size(45, 30);
            this.btnMore.TabIndex = 5;
            this.btnMore.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMore.UseVisualStyleBackColor = true;
            this.btnMore.Click += new System.EventHandler(this.btnMore_Click);
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.LightSlateGray;
            this.label23.Dock = System.Windows.Forms.DockStyle.Top;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label23.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label23.Location = new System.Drawing.Point(0, 0);
            this.label23.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(390, 19);
            this.label23.TabIndex = 35;
            this.label23.Text = "Haulers";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.LightSlateGray;
            this.label27.Dock = System.Windows.Forms.DockStyle.Top;
            this.label27.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label27.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label27.Location = new System.Drawing.Point(0, 0);
            this.label27.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(468, 19);
            this.label27.TabIndex = 37;
            this.label27.Text = "Weight";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.LightSlateGray;
            this.label22.Dock = System.Windows.Forms.DockStyle.Top;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label22.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label22.Location = new System.Drawing.Point(0, 0);
            this.label22.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(468, 19);
            this.label22.TabIndex = 0;
            this.label22.Text = "Co&mments";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.haulerEditor);
            this.panel4.Controls.Add(this.label23);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(8, 180);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(390, 136);
            this.panel4.TabIndex = 1;
            // 
            // haulerEditor
            // 
            this.haulerEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.haulerEditor.Location = new System.Drawing.Point(0, 19);
            this.haulerEditor.Name = "haulerEditor";
            this.haulerEditor.Size = new System.Drawing.Size(390, 117);
            this.haulerEditor.SuppressWeightChangedEvent = false;
            this.haulerEditor.TabIndex = 36;
            // 
            // panelReference
            // 
            this.panelReference.Controls.Add(this.routeEditor);
            this.panelReference.Controls.Add(this.bookingEditor);
            this.panelReference.Controls.Add(this.panel2);
            this.panelReference.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelReference.Location = new System.Drawing.Point(8, 0);
            this.panelReference.Margin = new System.Windows.Forms.Padding(2);
            this.panelReference.Name = "panelReference";
            this.panelReference.Size = new System.Drawing.Size(390, 180);
            this.panelReference.TabIndex = 0;
            // 
            // routeEditor
            // 
            this.routeEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.routeEditor.Location = new System.Drawing.Point(0, 19);
            this.routeEditor.Name = "routeEditor";
            this.routeEditor.Size = new System.Drawing.Size(390, 161);
            this.routeEditor.TabIndex = 42;
            // 
            // bookingEditor
            // 
            this.bookingEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bookingEditor.Location = new System.Drawing.Point(0, 19);
            this.bookingEditor.Name = "bookingEditor";
            this.bookingEditor.Size = new System.Drawing.Size(390, 161);
            this.bookingEditor.TabIndex = 40;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightSlateGray;
            this.panel2.Controls.Add(this.radRoute);
            this.panel2.Controls.Add(this.radBooking);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.panel2.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(390, 19);
            this.panel2.TabIndex = 41;
            // 
            // radRoute
            // 
            this.radRoute.Dock = System.Windows.Forms.DockStyle.Left;
            this.radRoute.Location = new System.Drawing.Point(226, 0);
            this.radRoute.Name = "radRoute";
            this.radRoute.Size = new System.Drawing.Size(127, 19);
            this.radRoute.TabIndex = 1;
            this.radRoute.TabStop = true;
            this.radRoute.Text = "Route";
            this.radRoute.UseVisualStyleBackColor = true;
            this.radRoute.CheckedChanged += new System.EventHandler(this.radRoute_CheckedChanged);
            // 
            // radBooking
            // 
            this.radBooking.Dock = System.Windows.Forms.DockStyle.Left;
            this.radBooking.Location = new System.Drawing.Point(94, 0);
            this.radBooking.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.radBooking.Name = "radBooking";
            this.radBooking.Size = new System.Drawing.Size(132, 19);
            this.radBooking.TabIndex = 0;
            this.radBooking.TabStop = true;
            this.radBooking.Text = "Booking";
            this.radBooking.UseVisualStyleBackColor = true;
            this.radBooking.CheckedChanged += new System.EventHandler(this.radBooking_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Left;
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(94, 19);
            this.label5.TabIndex = 3;
            this.label5.Text = "Reference:";
            // 
            // panelWeight
            // 
            this.panelWeight.Controls.Add(this.weightEditor);
            this.panelWeight.Controls.Add(this.label27);
            this.panelWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelWeight.Location = new System.Drawing.Point(0, 0);
            this.panelWeight.Margin = new System.Windows.Forms.Padding(2);
            this.panelWeight.Name = "panelWeight";
            this.panelWeight.Size = new System.Drawing.Size(468, 191);
            this.panelWeight.TabIndex = 2;
            // 
            // weightEditor
            // 
            this.weightEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.weightEditor.Location = new System.Drawing.Point(0, 19);
            this.weightEditor.Name = "weightEditor";
            this.weightEditor.Size = new System.Drawing.Size(468, 172);
            this.weightEditor.TabIndex = 38;
            // 
            // labPicturesTitle
            // 
            this.labPicturesTitle.BackColor = System.Drawing.Color.LightSlateGray;
            this.labPicturesTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.labPicturesTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labPicturesTitle.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.labPicturesTitle.Location = new System.Drawing.Point(0, 0);
            this.labPicturesTitle.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labPicturesTitle.Name = "labPicturesTitle";
            this.labPicturesTitle.Size = new System.Drawing.Size(390, 19);
            this.labPicturesTitle.TabIndex = 0;
            this.labPicturesTitle.Text = "&Pictures";
            this.labPicturesTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelLegislation
            // 
            this.panelLegislation.Controls.Add(this.label8);
            this.panelLegislation.Controls.Add(this.txtWasteflowNum);
            this.panelLegislation.Controls.Add(this.label3);
            this.panelLegislation.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelLegislation.Location = new System.Drawing.Point(8, 316);
            this.panelLegislation.Margin = new System.Windows.Forms.Padding(2);
            this.panelLegislation.Name = "panelLegislation";
            this.panelLegislation.Size = new System.Drawing.Size(390, 47);
            this.panelLegislation.TabIndex = 50;
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.label8.Location = new System.Drawing.Point(2, 24);
            this.label8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(119, 17);
            this.label8.TabIndex = 3;
            this.label8.Text = "Waste&flow Num:";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtWasteflowNum
            // 
            this.txtWasteflowNum.AcceptsReturn = true;
            this.txtWasteflowNum.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWasteflowNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.txtWasteflowNum.Location = new System.Drawing.Point(127, 21);
            this.txtWasteflowNum.Margin = new System.Windows.Forms.Padding(2);
            this.txtWasteflowNum.Name = "txtWasteflowNum";
            this.txtWasteflowNum.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtWasteflowNum.Size = new System.Drawing.Size(259, 22);
            this.txtWasteflowNum.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.LightSlateGray;
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label3.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(390, 19);
            this.label3.TabIndex = 0;
            this.label3.Text = "Legislation";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label13.ForeColor = System.Drawing.Color.Gray;
            this.label13.Location = new System.Drawing.Point(182, 24);
            this.label13.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(67, 16);
            this.label13.TabIndex = 51;
            this.label13.Text = "Updated:";
            // 
            // labUpdateTime
            // 
            this.labUpdateTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labUpdateTime.ForeColor = System.Drawing.Color.Black;
            this.labUpdateTime.Location = new System.Drawing.Point(253, 24);
            this.labUpdateTime.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labUpdateTime.Name = "labUpdateTime";
            this.labUpdateTime.Size = new System.Drawing.Size(134, 16);
            this.labUpdateTime.TabIndex = 52;
            this.labUpdateTime.Text = "31/03/2015 12:23pm";
            this.labUpdateTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuPrintPreview,
            this.toolStripSeparator1,
            this.menuDeleteTicket});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(179, 54);
            this.contextMenuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStrip1_ItemClicked);
            // 
            // menuPrintPreview
            // 
            this.menuPrintPreview.Image = global::WeighbridgeModule.Properties.Resources.Print;
            this.menuPrintPreview.Name = "menuPrintPreview";
            this.menuPrintPreview.Size = new System.Drawing.Size(178, 22);
            this.menuPrintPreview.Text = "Save && &print docket";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(175, 6);
            // 
            // menuDeleteTicket
            // 
            this.menuDeleteTicket.Image = global::WeighbridgeModule.Properties.Resources.Trash;
            this.menuDeleteTicket.Name = "menuDeleteTicket";
            this.menuDeleteTicket.Size = new System.Drawing.Size(178, 22);
            this.menuDeleteTicket.Text = "Delete this ticket";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 61);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(2);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel7);
            this.splitContainer1.Panel1.Controls.Add(this.panelLegislation);
            this.splitContainer1.Panel1.Controls.Add(this.panel4);
            this.splitContainer1.Panel1.Controls.Add(this.panelReference);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.splitContainer1.Panel1MinSize = 300;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel8);
            this.splitContainer1.Panel2.Controls.Add(this.priceView);
            this.splitContainer1.Panel2.Controls.Add(this.panel6);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 8, 0);
            this.splitContainer1.Panel2MinSize = 300;
            this.splitContainer1.Size = new System.Drawing.Size(879, 460);
            this.splitContainer1.SplitterDistance = 398;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 53;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.pictureListView1);
            this.panel7.Controls.Add(this.labPicturesTitle);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel7.Location = new System.Drawing.Point(8, 363);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(390, 97);
            this.panel7.TabIndex = 4;
            // 
            // pictureListView1
            // 
            this.pictureListView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureListView1.Location = new System.Drawing.Point(0, 19);
            this.pictureListView1.Margin = new System.Windows.Forms.Padding(2);
            this.pictureListView1.Name = "pictureListView1";
            this.pictureListView1.Size = new System.Drawing.Size(390, 78);
            this.pictureListView1.TabIndex = 1;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.txtComments);
            this.panel8.Controls.Add(this.label22);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 382);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(468, 78);
            this.panel8.TabIndex = 62;
            // 
            // priceView
            // 
            this.priceView.BackColor = System.Drawing.Color.Bisque;
            this.priceView.Dock = System.Windows.Forms.DockStyle.Top;
            this.priceView.Location = new System.Drawing.Point(0, 191);
            this.priceView.Name = "priceView";
            this.priceView.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.priceView.Size = new System.Drawing.Size(468, 191);
            this.priceView.TabIndex = 2;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panelWeight);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Margin = new System.Windows.Forms.Padding(2);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(468, 191);
            this.panel6.TabIndex = 54;
            // 
            // labTruckTareWeight
            // 
            this.labTruckTareWeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.labTruckTareWeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labTruckTareWeight.ForeColor = System.Drawing.Color.Black;
            this.labTruckTareWeight.Location = new System.Drawing.Point(612, 24);
            this.labTruckTareWeight.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labTruckTareWeight.Name = "labTruckTareWeight";
            this.labTruckTareWeight.Size = new System.Drawing.Size(118, 16);
            this.labTruckTareWeight.TabIndex = 54;
            this.labTruckTareWeight.Text = "12.3 t (Expired)";
            // 
            // label17
            // 
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.label17.ForeColor = System.Drawing.Color.Gray;
            this.label17.Location = new System.Drawing.Point(511, 24);
            this.label17.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(93, 16);
            this.label17.TabIndex = 55;
            this.label17.Text = "Tare Weight:";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.label2);
            this.panelTop.Controls.Add(this.labTruckNum);
            this.panelTop.Controls.Add(this.btnModifyDate);
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.btnModifyTruckNum);
            this.panelTop.Controls.Add(this.labTicketNum);
            this.panelTop.Controls.Add(this.label17);
            this.panelTop.Controls.Add(this.label7);
            this.panelTop.Controls.Add(this.labTruckTareWeight);
            this.panelTop.Controls.Add(this.label4);
            this.panelTop.Controls.Add(this.labUpdateTime);
            this.panelTop.Controls.Add(this.labCreateTime);
            this.panelTop.Controls.Add(this.labStatus);
            this.panelTop.Controls.Add(this.btnLogs);
            this.panelTop.Controls.Add(this.label13);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(879, 61);
            this.panelTop.TabIndex = 70;
            // 
            // btnModifyDate
            // 
            this.btnModifyDate.Image = ((System.Drawing.Image)(resources.GetObject("btnModifyDate.Image")));
            this.btnModifyDate.Location = new System.Drawing.Point(393, 4);
            this.btnModifyDate.Margin = new System.Windows.Forms.Padding(2);
            this.btnModifyDate.Name = "btnModifyDate";
            this.btnModifyDate.Size = new System.Drawing.Size(31, 36);
            this.btnModifyDate.TabIndex = 69;
            this.btnModifyDate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnModifyDate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.toolTip1.SetToolTip(this.btnModifyDate, "Modify creation date and time.");
            this.btnModifyDate.UseVisualStyleBackColor = true;
            this.btnModifyDate.Click += new System.EventHandler(this.btnModifyDate_Click);
            // 
            // btnModifyTruckNum
            // 
            this.btnModifyTruckNum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModifyTruckNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnModifyTruckNum.Image = global::WeighbridgeModule.Properties.Resources.Edit;
            this.btnModifyTruckNum.Location = new System.Drawing.Point(736, 4);
            this.btnModifyTruckNum.Margin = new System.Windows.Forms.Padding(2);
            this.btnModifyTruckNum.Name = "btnModifyTruckNum";
            this.btnModifyTruckNum.Size = new System.Drawing.Size(31, 36);
            this.btnModifyTruckNum.TabIndex = 68;
            this.toolTip1.SetToolTip(this.btnModifyTruckNum, "Modify truck number.");
            this.btnModifyTruckNum.UseVisualStyleBackColor = true;
            this.btnModifyTruckNum.Click += new System.EventHandler(this.btnModifyTruckNum_Click);
            // 
            // labStatus
            // 
            this.labStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labStatus.AutoEllipsis = true;
            this.labStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.labStatus.ForeColor = System.Drawing.Color.Black;
            this.labStatus.Image = global::WeighbridgeModule.Properties.Resources.Error;
            this.labStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labStatus.Location = new System.Drawing.Point(71, 42);
            this.labStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.labStatus.Name = "labStatus";
            this.labStatus.Size = new System.Drawing.Size(801, 16);
            this.labStatus.TabIndex = 7;
            this.labStatus.Text = "        OPEN";
            this.labStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnLogs
            // 
            this.btnLogs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnLogs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.btnLogs.Image = global::WeighbridgeModule.Properties.Resources.Logs;
            this.btnLogs.Location = new System.Drawing.Point(771, 3);
            this.btnLogs.Margin = new System.Windows.Forms.Padding(2);
            this.btnLogs.Name = "btnLogs";
            this.btnLogs.Size = new System.Drawing.Size(100, 37);
            this.btnLogs.TabIndex = 7;
            this.btnLogs.Text = "Logs ...";
            this.btnLogs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnLogs.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnLogs.UseVisualStyleBackColor = true;
            this.btnLogs.Click += new System.EventHandler(this.btnLogs_Click);
            // 
            // TicketEditor
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(879, 559);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panelTop);
            this.Controls.Add(this.panelBottom);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(780, 530);
            this.Name = "TicketEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ticket Editor";
            this.panelBottom.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panelReference.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panelWeight.ResumeLayout(false);
            this.panelLegislation.ResumeLayout(false);
            this.panelLegislation.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labTicketNum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labCreateTime;
        private System.Windows.Forms.Label labStatus;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label labTruckNum;
        private System.Windows.Forms.TextBox txtComments;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btnComplete;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panelReference;
        private System.Windows.Forms.Panel panelWeight;
        private System.Windows.Forms.Label labPicturesTitle;
        private System.Windows.Forms.Button btnLogs;
        private System.Windows.Forms.Panel panelLegislation;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtWasteflowNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label labUpdateTime;
        private System.Windows.Forms.Button btnMore;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuPrintPreview;
        private System.Windows.Forms.ToolStripMenuItem menuDeleteTicket;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button btnMakeCorrection;
        private System.Windows.Forms.Label labTruckTareWeight;
        private System.Windows.Forms.Label label17;
        private WeighbridgeModule.PictureViews.PictureListView pictureListView1;
        private System.Windows.Forms.Button btnModifyTruckNum;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Button btnModifyDate;
        private System.Windows.Forms.Button btnExtraItemList;
        private System.Windows.Forms.Button btnAddExtraItem;       
        private WeightEditorView weightEditor;
        private PriceView priceView;
        private HaulerEditorView haulerEditor;
        private BookingEditorView bookingEditor;
        private System.Windows.Forms.Panel panelTop;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton radRoute;
        private System.Windows.Forms.RadioButton radBooking;
        private RouteEditorView routeEditor;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnPay;
    }
}
