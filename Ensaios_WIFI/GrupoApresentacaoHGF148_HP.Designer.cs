namespace Ensaios_WIFI
{
    partial class GrupoApresentacaoHGF148_HP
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
            this.groupBoxHGF148_HP = new System.Windows.Forms.GroupBox();
            this.richTextBoxIMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxIMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxVMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxVMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxIRESULTADO = new System.Windows.Forms.RichTextBox();
            this.richTextBoxVRESULTADO = new System.Windows.Forms.RichTextBox();
            this.labelTempo = new System.Windows.Forms.Label();
            this.labelDescTemp = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBoxHGF148_HP.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxHGF148_HP
            // 
            this.groupBoxHGF148_HP.Controls.Add(this.richTextBoxIMAX);
            this.groupBoxHGF148_HP.Controls.Add(this.richTextBoxIMIN);
            this.groupBoxHGF148_HP.Controls.Add(this.richTextBoxVMAX);
            this.groupBoxHGF148_HP.Controls.Add(this.richTextBoxVMIN);
            this.groupBoxHGF148_HP.Controls.Add(this.richTextBoxIRESULTADO);
            this.groupBoxHGF148_HP.Controls.Add(this.richTextBoxVRESULTADO);
            this.groupBoxHGF148_HP.Controls.Add(this.labelTempo);
            this.groupBoxHGF148_HP.Controls.Add(this.labelDescTemp);
            this.groupBoxHGF148_HP.Controls.Add(this.label5);
            this.groupBoxHGF148_HP.Controls.Add(this.label2);
            this.groupBoxHGF148_HP.Controls.Add(this.label7);
            this.groupBoxHGF148_HP.Controls.Add(this.label6);
            this.groupBoxHGF148_HP.Controls.Add(this.label3);
            this.groupBoxHGF148_HP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxHGF148_HP.Location = new System.Drawing.Point(0, 0);
            this.groupBoxHGF148_HP.Name = "groupBoxHGF148_HP";
            this.groupBoxHGF148_HP.Size = new System.Drawing.Size(281, 109);
            this.groupBoxHGF148_HP.TabIndex = 0;
            this.groupBoxHGF148_HP.TabStop = false;
            this.groupBoxHGF148_HP.Text = "Resultado HP";
            // 
            // richTextBoxIMAX
            // 
            this.richTextBoxIMAX.Location = new System.Drawing.Point(132, 80);
            this.richTextBoxIMAX.Name = "richTextBoxIMAX";
            this.richTextBoxIMAX.ReadOnly = true;
            this.richTextBoxIMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIMAX.TabIndex = 11;
            this.richTextBoxIMAX.Text = "";
            // 
            // richTextBoxIMIN
            // 
            this.richTextBoxIMIN.Location = new System.Drawing.Point(59, 80);
            this.richTextBoxIMIN.Name = "richTextBoxIMIN";
            this.richTextBoxIMIN.ReadOnly = true;
            this.richTextBoxIMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIMIN.TabIndex = 10;
            this.richTextBoxIMIN.Text = "";
            // 
            // richTextBoxVMAX
            // 
            this.richTextBoxVMAX.Location = new System.Drawing.Point(132, 54);
            this.richTextBoxVMAX.Name = "richTextBoxVMAX";
            this.richTextBoxVMAX.ReadOnly = true;
            this.richTextBoxVMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxVMAX.TabIndex = 9;
            this.richTextBoxVMAX.Text = "";
            // 
            // richTextBoxVMIN
            // 
            this.richTextBoxVMIN.Location = new System.Drawing.Point(59, 54);
            this.richTextBoxVMIN.Name = "richTextBoxVMIN";
            this.richTextBoxVMIN.ReadOnly = true;
            this.richTextBoxVMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxVMIN.TabIndex = 8;
            this.richTextBoxVMIN.Text = "";
            // 
            // richTextBoxIRESULTADO
            // 
            this.richTextBoxIRESULTADO.Location = new System.Drawing.Point(205, 80);
            this.richTextBoxIRESULTADO.Name = "richTextBoxIRESULTADO";
            this.richTextBoxIRESULTADO.ReadOnly = true;
            this.richTextBoxIRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIRESULTADO.TabIndex = 7;
            this.richTextBoxIRESULTADO.Text = "";
            // 
            // richTextBoxVRESULTADO
            // 
            this.richTextBoxVRESULTADO.Location = new System.Drawing.Point(205, 54);
            this.richTextBoxVRESULTADO.Name = "richTextBoxVRESULTADO";
            this.richTextBoxVRESULTADO.ReadOnly = true;
            this.richTextBoxVRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxVRESULTADO.TabIndex = 6;
            this.richTextBoxVRESULTADO.Text = "";
            // 
            // labelTempo
            // 
            this.labelTempo.AutoSize = true;
            this.labelTempo.Location = new System.Drawing.Point(203, 15);
            this.labelTempo.Name = "labelTempo";
            this.labelTempo.Size = new System.Drawing.Size(22, 13);
            this.labelTempo.TabIndex = 1;
            this.labelTempo.Text = "     ";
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
            this.label5.Location = new System.Drawing.Point(202, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Resultado";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(56, 38);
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
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Tensão";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Corrente";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(129, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Máximo";
            // 
            // GrupoApresentacaoHGF148_HP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxHGF148_HP);
            this.Name = "GrupoApresentacaoHGF148_HP";
            this.Size = new System.Drawing.Size(281, 109);
            this.groupBoxHGF148_HP.ResumeLayout(false);
            this.groupBoxHGF148_HP.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.GroupBox groupBoxHGF148_HP;
        private System.Windows.Forms.Label labelTempo;
        private System.Windows.Forms.Label labelDescTemp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RichTextBox richTextBoxIRESULTADO;
        private System.Windows.Forms.RichTextBox richTextBoxVRESULTADO;
        private System.Windows.Forms.RichTextBox richTextBoxVMIN;
        private System.Windows.Forms.RichTextBox richTextBoxVMAX;
        private System.Windows.Forms.RichTextBox richTextBoxIMIN;
        private System.Windows.Forms.RichTextBox richTextBoxIMAX;
    }
}
