namespace DalroTro.Act
{
    partial class FrmActualitzador
    {
        private System.Windows.Forms.ProgressBar pgBar;
        private System.ComponentModel.BackgroundWorker bgWorker;
        private System.Windows.Forms.Label lblPrograma;
        private System.Windows.Forms.PictureBox pbIcona;

        /// <summary>
        ///  Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        ///  Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        ///  le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmActualitzador));
            pgBar = new System.Windows.Forms.ProgressBar();
            bgWorker = new System.ComponentModel.BackgroundWorker();
            lblPrograma = new System.Windows.Forms.Label();
            pbIcona = new System.Windows.Forms.PictureBox();
            lblActualitzant = new System.Windows.Forms.Label();
            lblProgress = new System.Windows.Forms.Label();
            lblTemps = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)pbIcona).BeginInit();
            SuspendLayout();
            // 
            // pgBar
            // 
            pgBar.ForeColor = System.Drawing.Color.FromArgb(88, 226, 149);
            pgBar.Location = new System.Drawing.Point(11, 65);
            pgBar.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            pgBar.Name = "pgBar";
            pgBar.Size = new System.Drawing.Size(423, 10);
            pgBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            pgBar.TabIndex = 0;
            pgBar.Value = 25;
            // 
            // bgWorker
            // 
            bgWorker.WorkerReportsProgress = true;
            bgWorker.DoWork += bgWorker_DoWork;
            bgWorker.ProgressChanged += bgWorker_ProgressChanged;
            bgWorker.RunWorkerCompleted += bgWorker_RunWorkerCompleted;
            // 
            // lblPrograma
            // 
            lblPrograma.Font = new System.Drawing.Font("Arial Narrow", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblPrograma.ForeColor = System.Drawing.Color.LightSteelBlue;
            lblPrograma.Location = new System.Drawing.Point(11, 39);
            lblPrograma.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblPrograma.Name = "lblPrograma";
            lblPrograma.Size = new System.Drawing.Size(156, 23);
            lblPrograma.TabIndex = 1;
            lblPrograma.Text = "Programa";
            lblPrograma.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbIcona
            // 
            pbIcona.Location = new System.Drawing.Point(409, 10);
            pbIcona.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            pbIcona.Name = "pbIcona";
            pbIcona.Size = new System.Drawing.Size(24, 24);
            pbIcona.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pbIcona.TabIndex = 2;
            pbIcona.TabStop = false;
            // 
            // lblActualitzant
            // 
            lblActualitzant.AutoSize = true;
            lblActualitzant.Font = new System.Drawing.Font("Arial Narrow", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lblActualitzant.ForeColor = System.Drawing.Color.White;
            lblActualitzant.Location = new System.Drawing.Point(10, 10);
            lblActualitzant.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblActualitzant.Name = "lblActualitzant";
            lblActualitzant.Size = new System.Drawing.Size(81, 20);
            lblActualitzant.TabIndex = 3;
            lblActualitzant.Text = "Actualitzant";
            // 
            // lblProgress
            // 
            lblProgress.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            lblProgress.ForeColor = System.Drawing.Color.LightSteelBlue;
            lblProgress.Location = new System.Drawing.Point(171, 39);
            lblProgress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblProgress.Name = "lblProgress";
            lblProgress.Size = new System.Drawing.Size(97, 23);
            lblProgress.TabIndex = 4;
            lblProgress.Text = "1/15";
            lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTemps
            // 
            lblTemps.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            lblTemps.ForeColor = System.Drawing.Color.LightSteelBlue;
            lblTemps.Location = new System.Drawing.Point(272, 39);
            lblTemps.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblTemps.Name = "lblTemps";
            lblTemps.Size = new System.Drawing.Size(162, 23);
            lblTemps.TabIndex = 5;
            lblTemps.Text = "1 min 34 seg";
            lblTemps.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // FrmActualitzador
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(5F, 15F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.FromArgb(60, 108, 185);
            ClientSize = new System.Drawing.Size(445, 86);
            Controls.Add(lblTemps);
            Controls.Add(lblProgress);
            Controls.Add(lblActualitzant);
            Controls.Add(pbIcona);
            Controls.Add(lblPrograma);
            Controls.Add(pgBar);
            Font = new System.Drawing.Font("Arial Narrow", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FrmActualitzador";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Actualitzant";
            Load += FrmActualitzador_Load;
            ((System.ComponentModel.ISupportInitialize)pbIcona).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblActualitzant;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.Label lblTemps;
    }
}
