namespace LORRONO.Client
{
    partial class FrmSplahScreen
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
            this.labelNome = new System.Windows.Forms.Label();
            this.labelVersao = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // labelNome
            // 
            this.labelNome.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold);
            this.labelNome.Location = new System.Drawing.Point(12, 40);
            this.labelNome.Name = "labelNome";
            this.labelNome.Size = new System.Drawing.Size(376, 45);
            this.labelNome.TabIndex = 0;
            this.labelNome.Text = "LORRONO.Client";
            this.labelNome.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelVersao
            // 
            this.labelVersao.Location = new System.Drawing.Point(12, 95);
            this.labelVersao.Name = "labelVersao";
            this.labelVersao.Size = new System.Drawing.Size(376, 23);
            this.labelVersao.TabIndex = 1;
            this.labelVersao.Text = "Versão " + System.Convert.ToString(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
            this.labelVersao.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FrmSplahScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(400, 160);
            this.Controls.Add(this.labelVersao);
            this.Controls.Add(this.labelNome);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FrmSplahScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "LORRONO.Client";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label labelNome;
        private System.Windows.Forms.Label labelVersao;
    }
}
