namespace update2
{
    partial class frmLauncher
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLauncher));
            this.tbId = new System.Windows.Forms.TextBox();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.browser = new System.Windows.Forms.WebBrowser();
            this.panelNoLogin = new System.Windows.Forms.PictureBox();
            this.btnStart = new System.Windows.Forms.PictureBox();
            this.picture_NoLoading = new System.Windows.Forms.PictureBox();
            this.picBackground = new System.Windows.Forms.PictureBox();
            this.panelHome2 = new TransPanel(this.components);
            this.panelNoticeDetail = new TransPanel(this.components);
            this.panelUpdateDetail = new TransPanel(this.components);
            this.panelAd = new TransPanel(this.components);
            this.panelCompanyInfo = new TransPanel(this.components);
            this.transHome = new TransPanel(this.components);
            this.panelBuyHistory = new TransPanel(this.components);
            this.panelPointChanger = new TransPanel(this.components);
            this.panelFormBuy = new TransPanel(this.components);
            this.panelTitleBar = new TransPanel(this.components);
            this.labelVersion = new System.Windows.Forms.Label();
            this.panelExit = new TransPanel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.panelNoLogin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture_NoLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground)).BeginInit();
            this.panelTitleBar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbId
            // 
            this.tbId.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbId.Font = new System.Drawing.Font("맑은 고딕", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tbId.ForeColor = System.Drawing.Color.Silver;
            this.tbId.Location = new System.Drawing.Point(590, 353);
            this.tbId.Name = "tbId";
            this.tbId.Size = new System.Drawing.Size(165, 23);
            this.tbId.TabIndex = 13;
            this.tbId.Tag = "";
            this.tbId.Text = "아이디";
            this.tbId.Enter += new System.EventHandler(this.tbId_Enter);
            this.tbId.Leave += new System.EventHandler(this.tbId_Leave);
            // 
            // tbPass
            // 
            this.tbPass.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPass.Font = new System.Drawing.Font("맑은 고딕", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(129)));
            this.tbPass.ForeColor = System.Drawing.Color.Silver;
            this.tbPass.Location = new System.Drawing.Point(590, 398);
            this.tbPass.Name = "tbPass";
            this.tbPass.Size = new System.Drawing.Size(165, 23);
            this.tbPass.TabIndex = 14;
            this.tbPass.Text = "비밀번호";
            this.tbPass.Enter += new System.EventHandler(this.tbPass_Enter);
            this.tbPass.Leave += new System.EventHandler(this.tbPass_Leave);
            // 
            // browser
            // 
            this.browser.Location = new System.Drawing.Point(15, 153);
            this.browser.MinimumSize = new System.Drawing.Size(20, 20);
            this.browser.Name = "browser";
            this.browser.ScrollBarsEnabled = false;
            this.browser.Size = new System.Drawing.Size(529, 419);
            this.browser.TabIndex = 17;
            this.browser.Url = new System.Uri("", System.UriKind.Relative);
            this.browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.browser_DocumentCompleted);
            // 
            // panelNoLogin
            // 
            this.panelNoLogin.BackgroundImage = global::update2.Properties.Resources.no_login;
            this.panelNoLogin.ErrorImage = null;
            this.panelNoLogin.Location = new System.Drawing.Point(577, 343);
            this.panelNoLogin.Name = "panelNoLogin";
            this.panelNoLogin.Size = new System.Drawing.Size(190, 90);
            this.panelNoLogin.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.panelNoLogin.TabIndex = 18;
            this.panelNoLogin.TabStop = false;
            // 
            // btnStart
            // 
            this.btnStart.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnStart.Image = global::update2.Properties.Resources.start;
            this.btnStart.Location = new System.Drawing.Point(575, 445);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(195, 116);
            this.btnStart.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btnStart.TabIndex = 15;
            this.btnStart.TabStop = false;
            this.btnStart.Visible = false;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // picture_NoLoading
            // 
            this.picture_NoLoading.BackColor = System.Drawing.Color.Transparent;
            this.picture_NoLoading.Image = global::update2.Properties.Resources.before_loading;
            this.picture_NoLoading.InitialImage = global::update2.Properties.Resources.before_loading;
            this.picture_NoLoading.Location = new System.Drawing.Point(15, 153);
            this.picture_NoLoading.Name = "picture_NoLoading";
            this.picture_NoLoading.Size = new System.Drawing.Size(529, 419);
            this.picture_NoLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picture_NoLoading.TabIndex = 19;
            this.picture_NoLoading.TabStop = false;
            // 
            // picBackground
            // 
            this.picBackground.BackColor = System.Drawing.Color.Transparent;
            this.picBackground.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBackground.Image = global::update2.Properties.Resources.Launcher_back;
            this.picBackground.InitialImage = global::update2.Properties.Resources.Launcher_back;
            this.picBackground.Location = new System.Drawing.Point(0, 0);
            this.picBackground.Name = "picBackground";
            this.picBackground.Size = new System.Drawing.Size(800, 600);
            this.picBackground.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picBackground.TabIndex = 0;
            this.picBackground.TabStop = false;
            this.picBackground.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseDown);
            this.picBackground.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseMove);
            this.picBackground.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseUp);
            // 
            // panelHome2
            // 
            this.panelHome2.BackColor = System.Drawing.Color.Transparent;
            this.panelHome2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelHome2.Location = new System.Drawing.Point(13, 575);
            this.panelHome2.Name = "panelHome2";
            this.panelHome2.Size = new System.Drawing.Size(423, 22);
            this.panelHome2.TabIndex = 16;
            this.panelHome2.Click += new System.EventHandler(this.panelHome2_Click);
            // 
            // panelNoticeDetail
            // 
            this.panelNoticeDetail.BackColor = System.Drawing.Color.Transparent;
            this.panelNoticeDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelNoticeDetail.Location = new System.Drawing.Point(212, 121);
            this.panelNoticeDetail.Name = "panelNoticeDetail";
            this.panelNoticeDetail.Size = new System.Drawing.Size(150, 26);
            this.panelNoticeDetail.TabIndex = 20;
            this.panelNoticeDetail.Click += new System.EventHandler(this.panelNoticeDetail_Click);
            // 
            // panelUpdateDetail
            // 
            this.panelUpdateDetail.BackColor = System.Drawing.Color.Transparent;
            this.panelUpdateDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelUpdateDetail.Location = new System.Drawing.Point(368, 121);
            this.panelUpdateDetail.Name = "panelUpdateDetail";
            this.panelUpdateDetail.Size = new System.Drawing.Size(150, 26);
            this.panelUpdateDetail.TabIndex = 21;
            this.panelUpdateDetail.Click += new System.EventHandler(this.panelUpdateDetail_Click);
            // 
            // panelAd
            // 
            this.panelAd.BackColor = System.Drawing.Color.Transparent;
            this.panelAd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelAd.Location = new System.Drawing.Point(524, 82);
            this.panelAd.Name = "panelAd";
            this.panelAd.Size = new System.Drawing.Size(264, 118);
            this.panelAd.TabIndex = 22;
            this.panelAd.Click += new System.EventHandler(this.panelAd_Click);
            // 
            // panelCompanyInfo
            // 
            this.panelCompanyInfo.BackColor = System.Drawing.Color.Transparent;
            this.panelCompanyInfo.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelCompanyInfo.Location = new System.Drawing.Point(569, 207);
            this.panelCompanyInfo.Name = "panelCompanyInfo";
            this.panelCompanyInfo.Size = new System.Drawing.Size(209, 124);
            this.panelCompanyInfo.TabIndex = 12;
            this.panelCompanyInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.panelCompanyInfo_Paint);
            // 
            // transHome
            // 
            this.transHome.BackColor = System.Drawing.Color.Transparent;
            this.transHome.Cursor = System.Windows.Forms.Cursors.Hand;
            this.transHome.Location = new System.Drawing.Point(11, 47);
            this.transHome.Name = "transHome";
            this.transHome.Size = new System.Drawing.Size(195, 102);
            this.transHome.TabIndex = 9;
            this.transHome.Click += new System.EventHandler(this.transHome_Click);
            // 
            // panelBuyHistory
            // 
            this.panelBuyHistory.BackColor = System.Drawing.Color.Transparent;
            this.panelBuyHistory.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelBuyHistory.Location = new System.Drawing.Point(697, 50);
            this.panelBuyHistory.Name = "panelBuyHistory";
            this.panelBuyHistory.Size = new System.Drawing.Size(91, 26);
            this.panelBuyHistory.TabIndex = 5;
            this.panelBuyHistory.Click += new System.EventHandler(this.panelBuyHistory_Click);
            // 
            // panelPointChanger
            // 
            this.panelPointChanger.BackColor = System.Drawing.Color.Transparent;
            this.panelPointChanger.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelPointChanger.Location = new System.Drawing.Point(609, 50);
            this.panelPointChanger.Name = "panelPointChanger";
            this.panelPointChanger.Size = new System.Drawing.Size(82, 26);
            this.panelPointChanger.TabIndex = 4;
            this.panelPointChanger.Click += new System.EventHandler(this.panelPointChanger_Click);
            // 
            // panelFormBuy
            // 
            this.panelFormBuy.BackColor = System.Drawing.Color.Transparent;
            this.panelFormBuy.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelFormBuy.Location = new System.Drawing.Point(524, 50);
            this.panelFormBuy.Name = "panelFormBuy";
            this.panelFormBuy.Size = new System.Drawing.Size(82, 26);
            this.panelFormBuy.TabIndex = 3;
            this.panelFormBuy.Click += new System.EventHandler(this.panelFormBuy_Click);
            // 
            // panelTitleBar
            // 
            this.panelTitleBar.BackColor = System.Drawing.Color.Transparent;
            this.panelTitleBar.Controls.Add(this.labelVersion);
            this.panelTitleBar.Cursor = System.Windows.Forms.Cursors.Default;
            this.panelTitleBar.Location = new System.Drawing.Point(0, 0);
            this.panelTitleBar.Name = "panelTitleBar";
            this.panelTitleBar.Size = new System.Drawing.Size(760, 30);
            this.panelTitleBar.TabIndex = 2;
            this.panelTitleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseDown);
            this.panelTitleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseMove);
            this.panelTitleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panelTitleBar_MouseUp);
            // 
            // labelVersion
            // 
            this.labelVersion.AutoSize = true;
            this.labelVersion.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(35)))), ((int)(((byte)(55)))));
            this.labelVersion.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(154)))), ((int)(((byte)(153)))), ((int)(((byte)(149)))));
            this.labelVersion.Location = new System.Drawing.Point(142, 10);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(35, 12);
            this.labelVersion.TabIndex = 0;
            this.labelVersion.Text = "V1.12";
            // 
            // panelExit
            // 
            this.panelExit.BackColor = System.Drawing.Color.Transparent;
            this.panelExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.panelExit.Location = new System.Drawing.Point(760, 0);
            this.panelExit.Name = "panelExit";
            this.panelExit.Size = new System.Drawing.Size(40, 30);
            this.panelExit.TabIndex = 1;
            this.panelExit.Click += new System.EventHandler(this.panelExit_Click);
            // 
            // frmLauncher
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.panelNoLogin);
            this.Controls.Add(this.panelHome2);
            this.Controls.Add(this.panelNoticeDetail);
            this.Controls.Add(this.panelUpdateDetail);
            this.Controls.Add(this.panelAd);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.tbPass);
            this.Controls.Add(this.tbId);
            this.Controls.Add(this.panelCompanyInfo);
            this.Controls.Add(this.transHome);
            this.Controls.Add(this.panelBuyHistory);
            this.Controls.Add(this.panelPointChanger);
            this.Controls.Add(this.panelFormBuy);
            this.Controls.Add(this.panelTitleBar);
            this.Controls.Add(this.panelExit);
            this.Controls.Add(this.picture_NoLoading);
            this.Controls.Add(this.browser);
            this.Controls.Add(this.picBackground);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "frmLauncher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "이지판매재고관리 런처";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmLauncher_FormClosed);
            this.Load += new System.EventHandler(this.frmLauncher_Load);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmLauncher_KeyPress);
            ((System.ComponentModel.ISupportInitialize)(this.panelNoLogin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picture_NoLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBackground)).EndInit();
            this.panelTitleBar.ResumeLayout(false);
            this.panelTitleBar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox picBackground;
        private TransPanel panelExit;
        private TransPanel panelTitleBar;
        private TransPanel panelFormBuy;
        private TransPanel panelPointChanger;
        private TransPanel panelBuyHistory;
        private TransPanel transHome;
        private TransPanel panelCompanyInfo;
        private System.Windows.Forms.TextBox tbId;
        private System.Windows.Forms.TextBox tbPass;
        private System.Windows.Forms.PictureBox btnStart;
        private TransPanel panelHome2;
        private TransPanel panelNoticeDetail;
        private TransPanel panelUpdateDetail;
        private TransPanel panelAd;
        private System.Windows.Forms.WebBrowser browser;
        private System.Windows.Forms.PictureBox panelNoLogin;
        private System.Windows.Forms.PictureBox picture_NoLoading;
        private System.Windows.Forms.Label labelVersion;
    }
}
