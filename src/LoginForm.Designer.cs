namespace WeighbridgeModule
{
    partial class LoginForm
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
            this.panelLogin = new System.Windows.Forms.Panel();
            this.labTitle = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labServer = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.labCompany = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labSite = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkOfflineAuthenticateFirst = new System.Windows.Forms.CheckBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.labProgress = new System.Windows.Forms.Label();
            this.labError = new System.Windows.Forms.Label();
            this.panelLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelLogin
            // 
            this.panelLogin.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panelLogin.BackColor = System.Drawing.Color.White;
            this.panelLogin.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelLogin.Controls.Add(this.labTitle);
            this.panelLogin.Controls.Add(this.label1);
            this.panelLogin.Controls.Add(this.labServer);
            this.panelLogin.Controls.Add(this.label2);
            this.panelLogin.Controls.Add(this.labCompany);
            this.panelLogin.Controls.Add(this.label3);
            this.panelLogin.Controls.Add(this.labSite);
            this.panelLogin.Controls.Add(this.label4);
            this.panelLogin.Controls.Add(this.txtUserName);
            this.panelLogin.Controls.Add(this.label5);
            this.panelLogin.Controls.Add(this.txtPassword);
            this.panelLogin.Controls.Add(this.chkOfflineAuthenticateFirst);
            this.panelLogin.Controls.Add(this.btnLogin);
            this.panelLogin.Controls.Add(this.labProgress);
            this.panelLogin.Controls.Add(this.labError);
            this.panelLogin.Location = new System.Drawing.Point(190, 100);
            this.panelLogin.Name = "panelLogin";
            this.panelLogin.Size = new System.Drawing.Size(420, 300);
            this.panelLogin.TabIndex = 0;
            // 
            // labTitle
            // 
            this.labTitle.AutoSize = true;
            this.labTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labTitle.Location = new System.Drawing.Point(18, 15);
            this.labTitle.Name = "labTitle";
            this.labTitle.Size = new System.Drawing.Size(236, 20);
            this.labTitle.TabIndex = 0;
            this.labTitle.Text = "Wastedge Weighbridge Module";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Server:";
            // 
            // labServer
            // 
            this.labServer.AutoEllipsis = true;
            this.labServer.Location = new System.Drawing.Point(110, 55);
            this.labServer.Name = "labServer";
            this.labServer.Size = new System.Drawing.Size(290, 13);
            this.labServer.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Company:";
            // 
            // labCompany
            // 
            this.labCompany.AutoEllipsis = true;
            this.labCompany.Location = new System.Drawing.Point(110, 78);
            this.labCompany.Name = "labCompany";
            this.labCompany.Size = new System.Drawing.Size(290, 13);
            this.labCompany.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 101);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(28, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Site:";
            // 
            // labSite
            // 
            this.labSite.AutoEllipsis = true;
            this.labSite.Location = new System.Drawing.Point(110, 101);
            this.labSite.Name = "labSite";
            this.labSite.Size = new System.Drawing.Size(290, 13);
            this.labSite.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(61, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(110, 132);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(290, 20);
            this.txtUserName.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 165);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 13);
            this.label5.TabIndex = 9;
            this.label5.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(110, 162);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(290, 20);
            this.txtPassword.TabIndex = 10;
            this.txtPassword.UseSystemPasswordChar = true;
            this.txtPassword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPassword_KeyDown);
            // 
            // chkOfflineAuthenticateFirst
            // 
            this.chkOfflineAuthenticateFirst.AutoSize = true;
            this.chkOfflineAuthenticateFirst.Location = new System.Drawing.Point(110, 194);
            this.chkOfflineAuthenticateFirst.Name = "chkOfflineAuthenticateFirst";
            this.chkOfflineAuthenticateFirst.Size = new System.Drawing.Size(145, 17);
            this.chkOfflineAuthenticateFirst.TabIndex = 11;
            this.chkOfflineAuthenticateFirst.Text = "Offline authenticate first";
            this.chkOfflineAuthenticateFirst.UseVisualStyleBackColor = true;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(300, 190);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(100, 28);
            this.btnLogin.TabIndex = 12;
            this.btnLogin.Text = "Log In";
            this.btnLogin.UseVisualStyleBackColor = true;
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // labProgress
            // 
            this.labProgress.AutoEllipsis = true;
            this.labProgress.Location = new System.Drawing.Point(20, 230);
            this.labProgress.Name = "labProgress";
            this.labProgress.Size = new System.Drawing.Size(380, 16);
            this.labProgress.TabIndex = 13;
            // 
            // labError
            // 
            this.labError.ForeColor = System.Drawing.Color.Red;
            this.labError.Location = new System.Drawing.Point(20, 250);
            this.labError.Name = "labError";
            this.labError.Size = new System.Drawing.Size(380, 40);
            this.labError.TabIndex = 14;
            // 
            // LoginForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.Controls.Add(this.panelLogin);
            this.Name = "LoginForm";
            this.Size = new System.Drawing.Size(800, 500);
            this.panelLogin.ResumeLayout(false);
            this.panelLogin.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelLogin;
        private System.Windows.Forms.Label labTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labServer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labCompany;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labSite;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkOfflineAuthenticateFirst;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label labProgress;
        private System.Windows.Forms.Label labError;
    }
}
