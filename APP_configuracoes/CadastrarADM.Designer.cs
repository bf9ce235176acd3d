namespace APP_configuracoes
{
    partial class CadastrarADM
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
            this.buttonBuscarChave = new System.Windows.Forms.Button();
            this.checkBoxVisualizarSenha = new System.Windows.Forms.CheckBox();
            this.buttonConfirma = new System.Windows.Forms.Button();
            this.textBoxSenha = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxAdm = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxChave = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonBuscarChave
            // 
            this.buttonBuscarChave.Location = new System.Drawing.Point(233, 23);
            this.buttonBuscarChave.Name = "buttonBuscarChave";
            this.buttonBuscarChave.Size = new System.Drawing.Size(75, 23);
            this.buttonBuscarChave.TabIndex = 13;
            this.buttonBuscarChave.Text = "Buscar";
            this.buttonBuscarChave.UseVisualStyleBackColor = true;
            this.buttonBuscarChave.Click += new System.EventHandler(this.buttonBuscarChave_Click);
            // 
            // checkBoxVisualizarSenha
            // 
            this.checkBoxVisualizarSenha.AutoSize = true;
            this.checkBoxVisualizarSenha.Location = new System.Drawing.Point(149, 146);
            this.checkBoxVisualizarSenha.Name = "checkBoxVisualizarSenha";
            this.checkBoxVisualizarSenha.Size = new System.Drawing.Size(70, 17);
            this.checkBoxVisualizarSenha.TabIndex = 12;
            this.checkBoxVisualizarSenha.Text = "Visualizar";
            this.checkBoxVisualizarSenha.UseVisualStyleBackColor = true;
            this.checkBoxVisualizarSenha.CheckedChanged += new System.EventHandler(this.checkBoxVisualizarSenha_CheckedChanged);
            // 
            // buttonConfirma
            // 
            this.buttonConfirma.Location = new System.Drawing.Point(12, 170);
            this.buttonConfirma.Name = "buttonConfirma";
            this.buttonConfirma.Size = new System.Drawing.Size(75, 23);
            this.buttonConfirma.TabIndex = 11;
            this.buttonConfirma.Text = "Confirma";
            this.buttonConfirma.UseVisualStyleBackColor = true;
            this.buttonConfirma.Click += new System.EventHandler(this.buttonConfirma_Click);
            // 
            // textBoxSenha
            // 
            this.textBoxSenha.Location = new System.Drawing.Point(12, 144);
            this.textBoxSenha.Name = "textBoxSenha";
            this.textBoxSenha.Size = new System.Drawing.Size(134, 20);
            this.textBoxSenha.TabIndex = 10;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 128);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 9;
            this.label2.Text = "Senha";
            // 
            // textBoxAdm
            // 
            this.textBoxAdm.Location = new System.Drawing.Point(12, 85);
            this.textBoxAdm.Name = "textBoxAdm";
            this.textBoxAdm.Size = new System.Drawing.Size(215, 20);
            this.textBoxAdm.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(98, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Login administrador";
            // 
            // textBoxChave
            // 
            this.textBoxChave.Location = new System.Drawing.Point(12, 25);
            this.textBoxChave.Name = "textBoxChave";
            this.textBoxChave.Size = new System.Drawing.Size(215, 20);
            this.textBoxChave.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 14;
            this.label3.Text = "Chave";
            // 
            // CadastrarADM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 204);
            this.Controls.Add(this.textBoxChave);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.buttonBuscarChave);
            this.Controls.Add(this.checkBoxVisualizarSenha);
            this.Controls.Add(this.buttonConfirma);
            this.Controls.Add(this.textBoxSenha);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxAdm);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CadastrarADM";
            this.Text = "CadastrarADM";
            this.Shown += new System.EventHandler(this.CadastrarADM_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonBuscarChave;
        private System.Windows.Forms.CheckBox checkBoxVisualizarSenha;
        private System.Windows.Forms.Button buttonConfirma;
        private System.Windows.Forms.TextBox textBoxSenha;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxAdm;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxChave;
        private System.Windows.Forms.Label label3;
    }
}
