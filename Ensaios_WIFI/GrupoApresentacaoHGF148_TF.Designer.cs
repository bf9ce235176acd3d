namespace Ensaios_WIFI
{
    partial class GrupoApresentacaoHGF148_TF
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
        /// Método necessário para suporte ao Designer - não use o editor de código para modificar 
        /// o conteúdo deste método.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxHGF148_TF = new System.Windows.Forms.GroupBox();
            this.richTextBoxFPMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxFPMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxFPRESULTADO = new System.Windows.Forms.RichTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.richTextBoxPATMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxPATMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxPAPMAX = new System.Windows.Forms.RichTextBox();
            this.richTextBoxPAPMIN = new System.Windows.Forms.RichTextBox();
            this.richTextBoxPATRESULTADO = new System.Windows.Forms.RichTextBox();
            this.richTextBoxPAPRESULTADO = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.labelILIM = new System.Windows.Forms.Label();
            this.labelIL = new System.Windows.Forms.Label();
            this.labelVLIM = new System.Windows.Forms.Label();
            this.labelVL = new System.Windows.Forms.Label();
            this.labelTomada = new System.Windows.Forms.Label();
            this.labelTom = new System.Windows.Forms.Label();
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
            this.groupBoxHGF148_TF.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxHGF148_TF
            // 
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxFPMAX);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxFPMIN);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxFPRESULTADO);
            this.groupBoxHGF148_TF.Controls.Add(this.label11);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxPATMAX);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxPATMIN);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxPAPMAX);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxPAPMIN);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxPATRESULTADO);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxPAPRESULTADO);
            this.groupBoxHGF148_TF.Controls.Add(this.label4);
            this.groupBoxHGF148_TF.Controls.Add(this.label9);
            this.groupBoxHGF148_TF.Controls.Add(this.labelILIM);
            this.groupBoxHGF148_TF.Controls.Add(this.labelIL);
            this.groupBoxHGF148_TF.Controls.Add(this.labelVLIM);
            this.groupBoxHGF148_TF.Controls.Add(this.labelVL);
            this.groupBoxHGF148_TF.Controls.Add(this.labelTomada);
            this.groupBoxHGF148_TF.Controls.Add(this.labelTom);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxIMAX);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxIMIN);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxVMAX);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxVMIN);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxIRESULTADO);
            this.groupBoxHGF148_TF.Controls.Add(this.richTextBoxVRESULTADO);
            this.groupBoxHGF148_TF.Controls.Add(this.labelTempo);
            this.groupBoxHGF148_TF.Controls.Add(this.labelDescTemp);
            this.groupBoxHGF148_TF.Controls.Add(this.label5);
            this.groupBoxHGF148_TF.Controls.Add(this.label2);
            this.groupBoxHGF148_TF.Controls.Add(this.label7);
            this.groupBoxHGF148_TF.Controls.Add(this.label6);
            this.groupBoxHGF148_TF.Controls.Add(this.label3);
            this.groupBoxHGF148_TF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxHGF148_TF.Location = new System.Drawing.Point(0, 0);
            this.groupBoxHGF148_TF.Name = "groupBoxHGF148_TF";
            this.groupBoxHGF148_TF.Size = new System.Drawing.Size(325, 253);
            this.groupBoxHGF148_TF.TabIndex = 2;
            this.groupBoxHGF148_TF.TabStop = false;
            this.groupBoxHGF148_TF.Text = "Resultado TF";
            // 
            // richTextBoxFPMAX
            // 
            this.richTextBoxFPMAX.Location = new System.Drawing.Point(179, 224);
            this.richTextBoxFPMAX.Name = "richTextBoxFPMAX";
            this.richTextBoxFPMAX.ReadOnly = true;
            this.richTextBoxFPMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxFPMAX.TabIndex = 31;
            this.richTextBoxFPMAX.Text = "";
            // 
            // richTextBoxFPMIN
            // 
            this.richTextBoxFPMIN.Location = new System.Drawing.Point(106, 224);
            this.richTextBoxFPMIN.Name = "richTextBoxFPMIN";
            this.richTextBoxFPMIN.ReadOnly = true;
            this.richTextBoxFPMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxFPMIN.TabIndex = 30;
            this.richTextBoxFPMIN.Text = "";
            // 
            // richTextBoxFPRESULTADO
            // 
            this.richTextBoxFPRESULTADO.Location = new System.Drawing.Point(252, 224);
            this.richTextBoxFPRESULTADO.Name = "richTextBoxFPRESULTADO";
            this.richTextBoxFPRESULTADO.ReadOnly = true;
            this.richTextBoxFPRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxFPRESULTADO.TabIndex = 28;
            this.richTextBoxFPRESULTADO.Text = "";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 227);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(90, 13);
            this.label11.TabIndex = 26;
            this.label11.Text = "Fator de potência";
            // 
            // richTextBoxPATMAX
            // 
            this.richTextBoxPATMAX.Location = new System.Drawing.Point(179, 198);
            this.richTextBoxPATMAX.Name = "richTextBoxPATMAX";
            this.richTextBoxPATMAX.ReadOnly = true;
            this.richTextBoxPATMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxPATMAX.TabIndex = 25;
            this.richTextBoxPATMAX.Text = "";
            // 
            // richTextBoxPATMIN
            // 
            this.richTextBoxPATMIN.Location = new System.Drawing.Point(106, 198);
            this.richTextBoxPATMIN.Name = "richTextBoxPATMIN";
            this.richTextBoxPATMIN.ReadOnly = true;
            this.richTextBoxPATMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxPATMIN.TabIndex = 24;
            this.richTextBoxPATMIN.Text = "";
            // 
            // richTextBoxPAPMAX
            // 
            this.richTextBoxPAPMAX.Location = new System.Drawing.Point(179, 172);
            this.richTextBoxPAPMAX.Name = "richTextBoxPAPMAX";
            this.richTextBoxPAPMAX.ReadOnly = true;
            this.richTextBoxPAPMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxPAPMAX.TabIndex = 23;
            this.richTextBoxPAPMAX.Text = "";
            // 
            // richTextBoxPAPMIN
            // 
            this.richTextBoxPAPMIN.Location = new System.Drawing.Point(106, 172);
            this.richTextBoxPAPMIN.Name = "richTextBoxPAPMIN";
            this.richTextBoxPAPMIN.ReadOnly = true;
            this.richTextBoxPAPMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxPAPMIN.TabIndex = 22;
            this.richTextBoxPAPMIN.Text = "";
            // 
            // richTextBoxPATRESULTADO
            // 
            this.richTextBoxPATRESULTADO.Location = new System.Drawing.Point(252, 198);
            this.richTextBoxPATRESULTADO.Name = "richTextBoxPATRESULTADO";
            this.richTextBoxPATRESULTADO.ReadOnly = true;
            this.richTextBoxPATRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxPATRESULTADO.TabIndex = 21;
            this.richTextBoxPATRESULTADO.Text = "";
            // 
            // richTextBoxPAPRESULTADO
            // 
            this.richTextBoxPAPRESULTADO.Location = new System.Drawing.Point(252, 172);
            this.richTextBoxPAPRESULTADO.Name = "richTextBoxPAPRESULTADO";
            this.richTextBoxPAPRESULTADO.ReadOnly = true;
            this.richTextBoxPAPRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxPAPRESULTADO.TabIndex = 20;
            this.richTextBoxPAPRESULTADO.Text = "";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 175);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(94, 13);
            this.label4.TabIndex = 18;
            this.label4.Text = "Potência aparente";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 201);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Potência ativa";
            // 
            // labelILIM
            // 
            this.labelILIM.AutoSize = true;
            this.labelILIM.Location = new System.Drawing.Point(204, 82);
            this.labelILIM.Name = "labelILIM";
            this.labelILIM.Size = new System.Drawing.Size(0, 13);
            this.labelILIM.TabIndex = 17;
            // 
            // labelIL
            // 
            this.labelIL.AutoSize = true;
            this.labelIL.Location = new System.Drawing.Point(111, 82);
            this.labelIL.Name = "labelIL";
            this.labelIL.Size = new System.Drawing.Size(76, 13);
            this.labelIL.TabIndex = 16;
            this.labelIL.Text = "Corrente limite:";
            // 
            // labelVLIM
            // 
            this.labelVLIM.AutoSize = true;
            this.labelVLIM.Location = new System.Drawing.Point(203, 59);
            this.labelVLIM.Name = "labelVLIM";
            this.labelVLIM.Size = new System.Drawing.Size(0, 13);
            this.labelVLIM.TabIndex = 15;
            // 
            // labelVL
            // 
            this.labelVL.AutoSize = true;
            this.labelVL.Location = new System.Drawing.Point(110, 59);
            this.labelVL.Name = "labelVL";
            this.labelVL.Size = new System.Drawing.Size(72, 13);
            this.labelVL.TabIndex = 14;
            this.labelVL.Text = "Tensão limite:";
            // 
            // labelTomada
            // 
            this.labelTomada.AutoSize = true;
            this.labelTomada.Location = new System.Drawing.Point(203, 37);
            this.labelTomada.Name = "labelTomada";
            this.labelTomada.Size = new System.Drawing.Size(0, 13);
            this.labelTomada.TabIndex = 13;
            // 
            // labelTom
            // 
            this.labelTom.AutoSize = true;
            this.labelTom.Location = new System.Drawing.Point(110, 37);
            this.labelTom.Name = "labelTom";
            this.labelTom.Size = new System.Drawing.Size(49, 13);
            this.labelTom.TabIndex = 12;
            this.labelTom.Text = "Tomada:";
            // 
            // richTextBoxIMAX
            // 
            this.richTextBoxIMAX.Location = new System.Drawing.Point(179, 146);
            this.richTextBoxIMAX.Name = "richTextBoxIMAX";
            this.richTextBoxIMAX.ReadOnly = true;
            this.richTextBoxIMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIMAX.TabIndex = 11;
            this.richTextBoxIMAX.Text = "";
            // 
            // richTextBoxIMIN
            // 
            this.richTextBoxIMIN.Location = new System.Drawing.Point(106, 146);
            this.richTextBoxIMIN.Name = "richTextBoxIMIN";
            this.richTextBoxIMIN.ReadOnly = true;
            this.richTextBoxIMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIMIN.TabIndex = 10;
            this.richTextBoxIMIN.Text = "";
            // 
            // richTextBoxVMAX
            // 
            this.richTextBoxVMAX.Location = new System.Drawing.Point(179, 120);
            this.richTextBoxVMAX.Name = "richTextBoxVMAX";
            this.richTextBoxVMAX.ReadOnly = true;
            this.richTextBoxVMAX.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxVMAX.TabIndex = 9;
            this.richTextBoxVMAX.Text = "";
            // 
            // richTextBoxVMIN
            // 
            this.richTextBoxVMIN.Location = new System.Drawing.Point(106, 120);
            this.richTextBoxVMIN.Name = "richTextBoxVMIN";
            this.richTextBoxVMIN.ReadOnly = true;
            this.richTextBoxVMIN.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxVMIN.TabIndex = 8;
            this.richTextBoxVMIN.Text = "";
            // 
            // richTextBoxIRESULTADO
            // 
            this.richTextBoxIRESULTADO.Location = new System.Drawing.Point(252, 146);
            this.richTextBoxIRESULTADO.Name = "richTextBoxIRESULTADO";
            this.richTextBoxIRESULTADO.ReadOnly = true;
            this.richTextBoxIRESULTADO.Size = new System.Drawing.Size(67, 20);
            this.richTextBoxIRESULTADO.TabIndex = 7;
            this.richTextBoxIRESULTADO.Text = "";
            // 
            // richTextBoxVRESULTADO
            // 
            this.richTextBoxVRESULTADO.Location = new System.Drawing.Point(252, 120);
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
            this.label5.Location = new System.Drawing.Point(249, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Resultado";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(103, 104);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Mínimo";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 123);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(43, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Tensão";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 149);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(47, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Corrente";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(176, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Máximo";
            // 
            // GrupoApresentacaoHGF148_TF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxHGF148_TF);
            this.Name = "GrupoApresentacaoHGF148_TF";
            this.Size = new System.Drawing.Size(325, 253);
            this.groupBoxHGF148_TF.ResumeLayout(false);
            this.groupBoxHGF148_TF.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
