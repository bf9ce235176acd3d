namespace Ensaios_WIFI
{
    partial class GrupoApresentacaoHGF148_GB
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxHGF148_GB = new System.Windows.Forms.GroupBox();
            this.richTextBoxRMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxRMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxIMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxIMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxRRESULTADO = new System.Windows.Forms.RichTextBox();
            this.richTextBoxIRESULTADO = new System.Windows.Forms.RichTextBox();
            this.labelTempo = new System.Windows.Forms.Label();
            this.labelDescTemp = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxHGF148_GB.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxHGF148_GB
            // 
            this.groupBoxHGF148_GB.Controls.Add(this.richTextBoxRMAX);
            this.groupBoxHGF148_GB.Controls.Add(this.richTextBoxRMIN);
            this.groupBoxHGF148_GB.Controls.Add(this.richTextBoxIMAX);
            this.groupBoxHGF148_GB.Controls.Add(this.richTextBoxIMIN);
            this.groupBoxHGF148_GB.Controls.Add(this.richTextBoxRRESULTADO);
            this.groupBoxHGF148_GB.Controls.Add(this.richTextBoxIRESULTADO);
            this.groupBoxHGF148_GB.Controls.Add(this.labelTempo);
            this.groupBoxHGF148_GB.Controls.Add(this.labelDescTemp);
            this.groupBoxHGF148_GB.Controls.Add(this.label5);
            this.groupBoxHGF148_GB.Controls.Add(this.label2);
            this.groupBoxHGF148_GB.Controls.Add(this.label7);
            this.groupBoxHGF148_GB.Controls.Add(this.label6);
            this.groupBoxHGF148_GB.Controls.Add(this.label3);
            this.groupBoxHGF148_GB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxHGF148_GB.Location = new System.Drawing.Point(0, 0);
            this.groupBoxHGF148_GB.Name = "groupBoxHGF148_GB";
            this.groupBoxHGF148_GB.Size = new System.Drawing.Size(292, 105);
            this.groupBoxHGF148_GB.TabIndex = 1;
            this.groupBoxHGF148_GB.TabStop = false;
            this.groupBoxHGF148_GB.Text = "Resultado GB";
            // 
            // richTextBoxRMAX
            // 
            this.richTextBoxRMAX.Location = new System.Drawing.Point(147, 80);
            this.richTextBoxRMAX.Name = "richTextBoxRMAX";
            this.richTextBoxRMAX.ReadOnly = true;
            this.richTextBoxRMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxRMAX.TabIndex = 11;
            this.richTextBoxRMAX.Text = "";
            // 
            // richTextBoxRMIN
            // 
            this.richTextBoxRMIN.Location = new System.Drawing.Point(74, 80);
            this.richTextBoxRMIN.Name = "richTextBoxRMIN";
            this.richTextBoxRMIN.ReadOnly = true;
            this.richTextBoxRMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxRMIN.TabIndex = 10;
            this.richTextBoxRMIN.Text = "";
            // 
            // richTextBoxIMAX
            // 
            this.richTextBoxIMAX.Location = new System.Drawing.Point(147, 54);
            this.richTextBoxIMAX.Name = "richTextBoxIMAX";
            this.richTextBoxIMAX.ReadOnly = true;
            this.richTextBoxIMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIMAX.TabIndex = 9;
            this.richTextBoxIMAX.Text = "";
            // 
            // richTextBoxIMIN
            // 
            this.richTextBoxIMIN.Location = new System.Drawing.Point(74, 54);
            this.richTextBoxIMIN.Name = "richTextBoxIMIN";
            this.richTextBoxIMIN.ReadOnly = true;
            this.richTextBoxIMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIMIN.TabIndex = 8;
            this.richTextBoxIMIN.Text = "";
            // 
            // richTextBoxRRESULTADO
            // 
            this.richTextBoxRRESULTADO.Location = new System.Drawing.Point(220, 80);
            this.richTextBoxRRESULTADO.Name = "richTextBoxRRESULTADO";
            this.richTextBoxRRESULTADO.ReadOnly = true;
            this.richTextBoxRRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxRRESULTADO.TabIndex = 7;
            this.richTextBoxRRESULTADO.Text = "";
            // 
            // richTextBoxIRESULTADO
            // 
            this.richTextBoxIRESULTADO.Location = new System.Drawing.Point(220, 54);
            this.richTextBoxIRESULTADO.Name = "richTextBoxIRESULTADO";
            this.richTextBoxIRESULTADO.ReadOnly = true;
            this.richTextBoxIRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIRESULTADO.TabIndex = 6;
            this.richTextBoxIRESULTADO.Text = "";
            // 
            // labelTempo
            // 
            this.labelTempo.AutoSize = true;
            this.labelTempo.Location = new System.Drawing.Point(203, 15);
            this.labelTempo.Name = "labelTempo";
            this.labelTempo.Size = new System.Drawing.Size(0, 13);
            this.labelTempo.TabIndex = 1;
            // 
            // labelDescTemp
            // 
            this.labelDescTemp.AutoSize = true;
            this.labelDescTemp.Location = new System.Drawing.Point(110, 15);
            this.labelDescTemp.Name = "labelDescTemp";
            this.labelDescTemp.Size = new System.Drawing.Size(92, 13);
            this.labelDescTemp.TabIndex = 0;
            this.labelDescTemp.Text = "Tempo de ensaio:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(217, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Resultado";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(71, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Mínimo";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 57);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Corrente";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Resistência";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(144, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Máximo";
            // 
            // GrupoApresentacaoHGF148_GB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxHGF148_GB);
            this.Name = "GrupoApresentacaoHGF148_GB";
            this.Size = new System.Drawing.Size(292, 105);
            this.groupBoxHGF148_GB.ResumeLayout(false);
            this.groupBoxHGF148_GB.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxHGF148_GB;
        private System.Windows.Forms.RichTextBox richTextBoxRMAX;
        private System.Windows.Forms.RichTextBox richTextBoxRMIN;
        private System.Windows.Forms.RichTextBox richTextBoxIMAX;
        private System.Windows.Forms.RichTextBox richTextBoxIMIN;
        private System.Windows.Forms.RichTextBox richTextBoxRRESULTADO;
        private System.Windows.Forms.RichTextBox richTextBoxIRESULTADO;
        private System.Windows.Forms.Label labelTempo;
        private System.Windows.Forms.Label labelDescTemp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
    }
}
