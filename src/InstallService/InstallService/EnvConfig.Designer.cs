namespace InstallService
{
    partial class EnvConfig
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnvConfig));
            this.folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.btnclose = new System.Windows.Forms.PictureBox();
            this.confWorker = new System.ComponentModel.BackgroundWorker();
            this.btnmin = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lbtext = new System.Windows.Forms.Label();
            this.pbar = new System.Windows.Forms.ProgressBar();
            this.btnInstall = new System.Windows.Forms.PictureBox();
            this.btnbrowse = new System.Windows.Forms.PictureBox();
            this.lbIISstate = new System.Windows.Forms.Label();
            this.lbHelperstate = new System.Windows.Forms.Label();
            this.chkIIS = new System.Windows.Forms.CheckBox();
            this.txtInstallPath = new System.Windows.Forms.TextBox();
            this.lbpath = new System.Windows.Forms.Label();
            this.chkHelper = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.btnclose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnmin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInstall)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnbrowse)).BeginInit();
            this.SuspendLayout();
            // 
            // btnclose
            // 
            this.btnclose.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnclose.BackgroundImage = global::InstallService.Properties.Resources.close1;
            this.btnclose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnclose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnclose.Location = new System.Drawing.Point(591, 1);
            this.btnclose.Name = "btnclose";
            this.btnclose.Size = new System.Drawing.Size(32, 32);
            this.btnclose.TabIndex = 40;
            this.btnclose.TabStop = false;
            this.btnclose.Click += new System.EventHandler(this.btnclose_Click);
            // 
            // confWorker
            // 
            this.confWorker.WorkerReportsProgress = true;
            // 
            // btnmin
            // 
            this.btnmin.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnmin.BackgroundImage = global::InstallService.Properties.Resources.min1;
            this.btnmin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnmin.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnmin.Location = new System.Drawing.Point(556, 2);
            this.btnmin.Name = "btnmin";
            this.btnmin.Size = new System.Drawing.Size(32, 30);
            this.btnmin.TabIndex = 41;
            this.btnmin.TabStop = false;
            this.btnmin.Click += new System.EventHandler(this.btnmin_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.DodgerBlue;
            this.label1.Font = new System.Drawing.Font("新宋体", 26.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(119, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(405, 35);
            this.label1.TabIndex = 39;
            this.label1.Text = "星帆Web服务器管理助手";
            // 
            // lbtext
            // 
            this.lbtext.AutoSize = true;
            this.lbtext.BackColor = System.Drawing.Color.DodgerBlue;
            this.lbtext.ForeColor = System.Drawing.Color.White;
            this.lbtext.Location = new System.Drawing.Point(9, 122);
            this.lbtext.Name = "lbtext";
            this.lbtext.Size = new System.Drawing.Size(221, 12);
            this.lbtext.TabIndex = 36;
            this.lbtext.Text = "正在为您配置站点环境，请耐心等待……";
            this.lbtext.Visible = false;
            // 
            // pbar
            // 
            this.pbar.ForeColor = System.Drawing.Color.Lime;
            this.pbar.Location = new System.Drawing.Point(-2, 142);
            this.pbar.Name = "pbar";
            this.pbar.Size = new System.Drawing.Size(632, 10);
            this.pbar.TabIndex = 34;
            this.pbar.Visible = false;
            // 
            // btnInstall
            // 
            this.btnInstall.BackColor = System.Drawing.Color.DodgerBlue;
            this.btnInstall.BackgroundImage = global::InstallService.Properties.Resources.install;
            this.btnInstall.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnInstall.Location = new System.Drawing.Point(225, 326);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(167, 48);
            this.btnInstall.TabIndex = 33;
            this.btnInstall.TabStop = false;
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnbrowse
            // 
            this.btnbrowse.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btnbrowse.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnbrowse.Image = global::InstallService.Properties.Resources.brow1;
            this.btnbrowse.Location = new System.Drawing.Point(437, 194);
            this.btnbrowse.Name = "btnbrowse";
            this.btnbrowse.Size = new System.Drawing.Size(41, 21);
            this.btnbrowse.TabIndex = 32;
            this.btnbrowse.TabStop = false;
            this.btnbrowse.Click += new System.EventHandler(this.btnbrowse_Click);
            // 
            // lbIISstate
            // 
            this.lbIISstate.AutoSize = true;
            this.lbIISstate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbIISstate.Location = new System.Drawing.Point(515, 242);
            this.lbIISstate.Name = "lbIISstate";
            this.lbIISstate.Size = new System.Drawing.Size(53, 12);
            this.lbIISstate.TabIndex = 30;
            this.lbIISstate.Text = "等待安装";
            // 
            // lbHelperstate
            // 
            this.lbHelperstate.AutoSize = true;
            this.lbHelperstate.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbHelperstate.Location = new System.Drawing.Point(515, 199);
            this.lbHelperstate.Name = "lbHelperstate";
            this.lbHelperstate.Size = new System.Drawing.Size(53, 12);
            this.lbHelperstate.TabIndex = 29;
            this.lbHelperstate.Text = "等待安装";
            // 
            // chkIIS
            // 
            this.chkIIS.AutoSize = true;
            this.chkIIS.Checked = true;
            this.chkIIS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkIIS.Enabled = false;
            this.chkIIS.ForeColor = System.Drawing.Color.Black;
            this.chkIIS.Location = new System.Drawing.Point(63, 242);
            this.chkIIS.Name = "chkIIS";
            this.chkIIS.Size = new System.Drawing.Size(42, 16);
            this.chkIIS.TabIndex = 27;
            this.chkIIS.Text = "IIS";
            this.chkIIS.UseVisualStyleBackColor = true;
            // 
            // txtInstallPath
            // 
            this.txtInstallPath.Enabled = false;
            this.txtInstallPath.Location = new System.Drawing.Point(258, 194);
            this.txtInstallPath.Name = "txtInstallPath";
            this.txtInstallPath.Size = new System.Drawing.Size(173, 21);
            this.txtInstallPath.TabIndex = 26;
            this.txtInstallPath.Text = "C:\\Program Files\\ServerHelper";
            // 
            // lbpath
            // 
            this.lbpath.AutoSize = true;
            this.lbpath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.lbpath.Location = new System.Drawing.Point(197, 198);
            this.lbpath.Name = "lbpath";
            this.lbpath.Size = new System.Drawing.Size(65, 12);
            this.lbpath.TabIndex = 25;
            this.lbpath.Text = "安装路径：";
            // 
            // chkHelper
            // 
            this.chkHelper.AutoSize = true;
            this.chkHelper.Checked = true;
            this.chkHelper.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkHelper.Enabled = false;
            this.chkHelper.ForeColor = System.Drawing.Color.Black;
            this.chkHelper.Location = new System.Drawing.Point(63, 198);
            this.chkHelper.Name = "chkHelper";
            this.chkHelper.Size = new System.Drawing.Size(60, 16);
            this.chkHelper.TabIndex = 24;
            this.chkHelper.Text = "主程序";
            this.chkHelper.UseVisualStyleBackColor = true;
            // 
            // EnvConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = global::InstallService.Properties.Resources.bg;
            this.ClientSize = new System.Drawing.Size(628, 410);
            this.Controls.Add(this.btnclose);
            this.Controls.Add(this.btnmin);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbtext);
            this.Controls.Add(this.pbar);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnbrowse);
            this.Controls.Add(this.lbIISstate);
            this.Controls.Add(this.lbHelperstate);
            this.Controls.Add(this.chkIIS);
            this.Controls.Add(this.txtInstallPath);
            this.Controls.Add(this.lbpath);
            this.Controls.Add(this.chkHelper);
            this.Font = new System.Drawing.Font("新宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnvConfig";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "配置界面";
            this.Load += new System.EventHandler(this.EnvConfig_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btnclose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnmin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnInstall)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnbrowse)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.FolderBrowserDialog folderBrowser;
        private System.Windows.Forms.PictureBox btnclose;
        private System.ComponentModel.BackgroundWorker confWorker;
        private System.Windows.Forms.PictureBox btnmin;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbtext;
        private System.Windows.Forms.ProgressBar pbar;
        private System.Windows.Forms.PictureBox btnInstall;
        private System.Windows.Forms.PictureBox btnbrowse;
        private System.Windows.Forms.Label lbIISstate;
        private System.Windows.Forms.Label lbHelperstate;
        private System.Windows.Forms.CheckBox chkIIS;
        private System.Windows.Forms.TextBox txtInstallPath;
        private System.Windows.Forms.Label lbpath;
        private System.Windows.Forms.CheckBox chkHelper;
    }
}
