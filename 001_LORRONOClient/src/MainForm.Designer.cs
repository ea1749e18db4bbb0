namespace LORRONO.Client
{
    partial class MainForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.listBoxUpload = new System.Windows.Forms.ListBox();
            this.fileUpload = new System.IO.FileSystemWatcher();
            this.btnClear = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.menuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemGeral = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemChave = new System.Windows.Forms.ToolStripMenuItem();
            this.timerUpload = new System.Windows.Forms.Timer(this.components);
            this.timerUploadAllFiles = new System.Windows.Forms.Timer(this.components);
            this.timerDownload = new System.Windows.Forms.Timer(this.components);
            this.imageIniciado = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.listBoxDownload = new System.Windows.Forms.ListBox();
            this.imageParado = new System.Windows.Forms.PictureBox();
            this.labelError = new System.Windows.Forms.Label();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.timerPing = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.fileUpload)).BeginInit();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageIniciado)).BeginInit();
            this.tableLayoutPanel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageParado)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxUpload
            // 
            this.listBoxUpload.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxUpload.FormattingEnabled = true;
            this.listBoxUpload.ItemHeight = 15;
            this.listBoxUpload.Location = new System.Drawing.Point(6, 22);
            this.listBoxUpload.Name = "listBoxUpload";
            this.listBoxUpload.SelectionMode = System.Windows.Forms.SelectionMode.None;
            this.listBoxUpload.Size = new System.Drawing.Size(757, 154);
            this.listBoxUpload.TabIndex = 0;
            // 
            // fileUpload
            // 
            this.fileUpload.EnableRaisingEvents = true;
            this.fileUpload.IncludeSubdirectories = true;
            this.fileUpload.NotifyFilter = System.IO.NotifyFilters.FileName;
            this.fileUpload.SynchronizingObject = this;
            this.fileUpload.Created += new System.IO.FileSystemEventHandler(this.FileUpload_Created);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClear.Enabled = false;
            this.btnClear.Location = new System.Drawing.Point(683, 413);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(105, 23);
            this.btnClear.TabIndex = 1;
            this.btnClear.Text = "Reiniciar";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.BtnClear_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuConfig});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(800, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // menuConfig
            // 
            this.menuConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemGeral,
            this.menuItemChave});
            this.menuConfig.Name = "menuConfig";
            this.menuConfig.Size = new System.Drawing.Size(96, 20);
            this.menuConfig.Text = "Configurações";
            // 
            // menuItemGeral
            // 
            this.menuItemGeral.Name = "menuItemGeral";
            this.menuItemGeral.Size = new System.Drawing.Size(163, 22);
            this.menuItemGeral.Text = "Geral";
            this.menuItemGeral.Click += new System.EventHandler(this.MenuGeral_Click);
            // 
            // menuItemChave
            // 
            this.menuItemChave.Name = "menuItemChave";
            this.menuItemChave.Size = new System.Drawing.Size(163, 22);
            this.menuItemChave.Text = "Chave de Acesso";
            this.menuItemChave.Click += new System.EventHandler(this.MenuChave_Click);
            // 
            // timerUpload
            // 
            this.timerUpload.Tick += new System.EventHandler(this.TimerUpload_Tick);
            // 
            // timerUploadAllFiles
            // 
            this.timerUploadAllFiles.Interval = 1800000;
            this.timerUploadAllFiles.Tick += new System.EventHandler(this.TimerUploadAllFiles_Tick);
            // 
            // timerDownload
            // 
            this.timerDownload.Interval = 60000;
            this.timerDownload.Tick += new System.EventHandler(this.TimerDownload_Tick);
            // 
            // imageIniciado
            // 
            this.imageIniciado.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.imageIniciado.Image = ((System.Drawing.Image)(resources.GetObject("imageIniciado.Image")));
            this.imageIniciado.Location = new System.Drawing.Point(22, 415);
            this.imageIniciado.Name = "imageIniciado";
            this.imageIniciado.Size = new System.Drawing.Size(78, 23);
            this.imageIniciado.TabIndex = 3;
            this.imageIniciado.TabStop = false;
            this.imageIniciado.Visible = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Controls.Add(this.groupBox1, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.groupBox2, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(13, 27);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(775, 380);
            this.tableLayoutPanel2.TabIndex = 6;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.listBoxUpload);
            this.groupBox1.Location = new System.Drawing.Point(3, 193);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(769, 184);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Upload de Arquivos";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.listBoxDownload);
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(769, 184);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Download de Arquivos";
            // 
            // listBoxDownload
            // 
            this.listBoxDownload.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listBoxDownload.FormattingEnabled = true;
            this.listBoxDownload.ItemHeight = 15;
            this.listBoxDownload.Location = new System.Drawing.Point(6, 22);
            this.listBoxDownload.Name = "listBoxDownload";
            this.listBoxDownload.Size = new System.Drawing.Size(757, 154);
            this.listBoxDownload.TabIndex = 0;
            // 
            // imageParado
            // 
            this.imageParado.Image = ((System.Drawing.Image)(resources.GetObject("imageParado.Image")));
            this.imageParado.InitialImage = null;
            this.imageParado.Location = new System.Drawing.Point(22, 415);
            this.imageParado.Name = "imageParado";
            this.imageParado.Size = new System.Drawing.Size(93, 23);
            this.imageParado.TabIndex = 7;
            this.imageParado.TabStop = false;
            this.imageParado.Visible = false;
            // 
            // labelError
            // 
            this.labelError.AutoSize = true;
            this.labelError.ForeColor = System.Drawing.Color.Red;
            this.labelError.Location = new System.Drawing.Point(139, 420);
            this.labelError.Name = "labelError";
            this.labelError.Size = new System.Drawing.Size(288, 15);
            this.labelError.TabIndex = 8;
            this.labelError.Text = "Atenção ! Verifique a configuração e chave de acesso!";
            this.labelError.Visible = false;
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "Nclient v" + System.Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // timerPing
            // 
            this.timerPing.Tick += new System.EventHandler(this.timerPing_Tick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.labelError);
            this.Controls.Add(this.imageParado);
            this.Controls.Add(this.tableLayoutPanel2);
            this.Controls.Add(this.imageIniciado);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nclient v" + System.Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            this.Resize += new System.EventHandler(this.MainForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.fileUpload)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageIniciado)).EndInit();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageParado)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBoxUpload;
        private System.IO.FileSystemWatcher fileUpload;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem menuConfig;
        private System.Windows.Forms.ToolStripMenuItem menuItemGeral;
        private System.Windows.Forms.ToolStripMenuItem menuItemChave;
        private System.Windows.Forms.Timer timerUpload;
        private System.Windows.Forms.Timer timerUploadAllFiles;
        private System.Windows.Forms.Timer timerDownload;
        private System.Windows.Forms.PictureBox imageIniciado;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ListBox listBoxDownload;
        private System.Windows.Forms.PictureBox imageParado;
        private System.Windows.Forms.Label labelError;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Timer timerPing;
    }
}
