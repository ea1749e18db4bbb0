namespace LORRONO.Client
{
    partial class ConfigForm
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
            this.labelUpload = new System.Windows.Forms.Label();
            this.txtUpload = new System.Windows.Forms.TextBox();
            this.btnUpload = new System.Windows.Forms.Button();
            this.labelBackup = new System.Windows.Forms.Label();
            this.txtBackup = new System.Windows.Forms.TextBox();
            this.btnBackup = new System.Windows.Forms.Button();
            this.labelDownload = new System.Windows.Forms.Label();
            this.txtDownload = new System.Windows.Forms.TextBox();
            this.btnDownload = new System.Windows.Forms.Button();
            this.labelMaxResult = new System.Windows.Forms.Label();
            this.numMaxResult = new System.Windows.Forms.NumericUpDown();
            this.labelTimer = new System.Windows.Forms.Label();
            this.numTimer = new System.Windows.Forms.NumericUpDown();
            this.chkInitialWindows = new System.Windows.Forms.CheckBox();
            this.btnSalvar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numMaxResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimer)).BeginInit();
            this.SuspendLayout();
            // 
            // labelUpload
            // 
            this.labelUpload.AutoSize = true;
            this.labelUpload.Location = new System.Drawing.Point(12, 12);
            this.labelUpload.Name = "labelUpload";
            this.labelUpload.Size = new System.Drawing.Size(100, 15);
            this.labelUpload.TabIndex = 0;
            this.labelUpload.Text = "Pasta de Upload";
            // 
            // txtUpload
            // 
            this.txtUpload.Location = new System.Drawing.Point(12, 32);
            this.txtUpload.Name = "txtUpload";
            this.txtUpload.Size = new System.Drawing.Size(330, 23);
            this.txtUpload.TabIndex = 1;
            // 
            // btnUpload
            // 
            this.btnUpload.Location = new System.Drawing.Point(348, 31);
            this.btnUpload.Name = "btnUpload";
            this.btnUpload.Size = new System.Drawing.Size(40, 27);
            this.btnUpload.TabIndex = 2;
            this.btnUpload.Text = "...";
            this.btnUpload.UseVisualStyleBackColor = true;
            this.btnUpload.Click += new System.EventHandler(this.BtnUpload_Click);
            // 
            // labelBackup
            // 
            this.labelBackup.AutoSize = true;
            this.labelBackup.Location = new System.Drawing.Point(12, 64);
            this.labelBackup.Name = "labelBackup";
            this.labelBackup.Size = new System.Drawing.Size(100, 15);
            this.labelBackup.TabIndex = 3;
            this.labelBackup.Text = "Pasta de Backup";
            // 
            // txtBackup
            // 
            this.txtBackup.Location = new System.Drawing.Point(12, 84);
            this.txtBackup.Name = "txtBackup";
            this.txtBackup.Size = new System.Drawing.Size(330, 23);
            this.txtBackup.TabIndex = 4;
            // 
            // btnBackup
            // 
            this.btnBackup.Location = new System.Drawing.Point(348, 83);
            this.btnBackup.Name = "btnBackup";
            this.btnBackup.Size = new System.Drawing.Size(40, 27);
            this.btnBackup.TabIndex = 5;
            this.btnBackup.Text = "...";
            this.btnBackup.UseVisualStyleBackColor = true;
            this.btnBackup.Click += new System.EventHandler(this.BtnBackup_Click);
            // 
            // labelDownload
            // 
            this.labelDownload.AutoSize = true;
            this.labelDownload.Location = new System.Drawing.Point(12, 116);
            this.labelDownload.Name = "labelDownload";
            this.labelDownload.Size = new System.Drawing.Size(100, 15);
            this.labelDownload.TabIndex = 6;
            this.labelDownload.Text = "Pasta de Download";
            // 
            // txtDownload
            // 
            this.txtDownload.Location = new System.Drawing.Point(12, 136);
            this.txtDownload.Name = "txtDownload";
            this.txtDownload.Size = new System.Drawing.Size(330, 23);
            this.txtDownload.TabIndex = 7;
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(348, 135);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(40, 27);
            this.btnDownload.TabIndex = 8;
            this.btnDownload.Text = "...";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.BtnDownload_Click);
            // 
            // labelMaxResult
            // 
            this.labelMaxResult.AutoSize = true;
            this.labelMaxResult.Location = new System.Drawing.Point(12, 168);
            this.labelMaxResult.Name = "labelMaxResult";
            this.labelMaxResult.Size = new System.Drawing.Size(120, 15);
            this.labelMaxResult.TabIndex = 9;
            this.labelMaxResult.Text = "Máximo de arquivos";
            // 
            // numMaxResult
            // 
            this.numMaxResult.Location = new System.Drawing.Point(12, 188);
            this.numMaxResult.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numMaxResult.Name = "numMaxResult";
            this.numMaxResult.Size = new System.Drawing.Size(120, 23);
            this.numMaxResult.TabIndex = 10;
            // 
            // labelTimer
            // 
            this.labelTimer.AutoSize = true;
            this.labelTimer.Location = new System.Drawing.Point(200, 168);
            this.labelTimer.Name = "labelTimer";
            this.labelTimer.Size = new System.Drawing.Size(120, 15);
            this.labelTimer.TabIndex = 11;
            this.labelTimer.Text = "Intervalo (segundos)";
            // 
            // numTimer
            // 
            this.numTimer.Location = new System.Drawing.Point(200, 188);
            this.numTimer.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            this.numTimer.Name = "numTimer";
            this.numTimer.Size = new System.Drawing.Size(120, 23);
            this.numTimer.TabIndex = 12;
            // 
            // chkInitialWindows
            // 
            this.chkInitialWindows.AutoSize = true;
            this.chkInitialWindows.Location = new System.Drawing.Point(12, 224);
            this.chkInitialWindows.Name = "chkInitialWindows";
            this.chkInitialWindows.Size = new System.Drawing.Size(200, 19);
            this.chkInitialWindows.TabIndex = 13;
            this.chkInitialWindows.Text = "Iniciar com o Windows";
            this.chkInitialWindows.UseVisualStyleBackColor = true;
            // 
            // btnSalvar
            // 
            this.btnSalvar.Location = new System.Drawing.Point(283, 254);
            this.btnSalvar.Name = "btnSalvar";
            this.btnSalvar.Size = new System.Drawing.Size(105, 27);
            this.btnSalvar.TabIndex = 14;
            this.btnSalvar.Text = "Salvar";
            this.btnSalvar.UseVisualStyleBackColor = true;
            this.btnSalvar.Click += new System.EventHandler(this.BtnSalvar_Click);
            // 
            // ConfigForm
            // 
            this.AcceptButton = this.btnSalvar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 289);
            this.Controls.Add(this.btnSalvar);
            this.Controls.Add(this.chkInitialWindows);
            this.Controls.Add(this.btnUpload);
            this.Controls.Add(this.txtUpload);
            this.Controls.Add(this.labelUpload);
            this.Controls.Add(this.btnBackup);
            this.Controls.Add(this.txtBackup);
            this.Controls.Add(this.labelBackup);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.txtDownload);
            this.Controls.Add(this.labelDownload);
            this.Controls.Add(this.numMaxResult);
            this.Controls.Add(this.labelMaxResult);
            this.Controls.Add(this.numTimer);
            this.Controls.Add(this.labelTimer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configurações";
            ((System.ComponentModel.ISupportInitialize)(this.numMaxResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimer)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelUpload;
        private System.Windows.Forms.TextBox txtUpload;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Label labelBackup;
        private System.Windows.Forms.TextBox txtBackup;
        private System.Windows.Forms.Button btnBackup;
        private System.Windows.Forms.Label labelDownload;
        private System.Windows.Forms.TextBox txtDownload;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.Label labelMaxResult;
        private System.Windows.Forms.NumericUpDown numMaxResult;
        private System.Windows.Forms.Label labelTimer;
        private System.Windows.Forms.NumericUpDown numTimer;
        private System.Windows.Forms.CheckBox chkInitialWindows;
        private System.Windows.Forms.Button btnSalvar;
    }
}
