namespace APP_configuracoes
{
    partial class EditorUsuario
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

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewUsuarios = new System.Windows.Forms.ListView();
            this.chCodigo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chAcesso = new System.Windows.Forms.ColumnHeader();
            this.chNome = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.chInfo = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.MouseBtDirLisview = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MouseBtDirLisview_Editar = new System.Windows.Forms.ToolStripMenuItem();
            this.MouseBtDirLisview_Excluir = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBoxIncluir = new System.Windows.Forms.GroupBox();
            this.checkBoxVisualizarSenha = new System.Windows.Forms.CheckBox();
            this.tbSenha = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBoxAcesso = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btIncluir = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbInfo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbNome = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tbCodigo = new System.Windows.Forms.TextBox();
            this.MouseBtDirLisview.SuspendLayout();
            this.groupBoxIncluir.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewUsuarios
            // 
            this.listViewUsuarios.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCodigo,
            this.chAcesso,
            this.chNome,
            this.chInfo});
            this.listViewUsuarios.ContextMenuStrip = this.MouseBtDirLisview;
            this.listViewUsuarios.FullRowSelect = true;
            this.listViewUsuarios.HideSelection = false;
            this.listViewUsuarios.Location = new System.Drawing.Point(12, 12);
            this.listViewUsuarios.Name = "listViewUsuarios";
            this.listViewUsuarios.Scrollable = false;
            this.listViewUsuarios.Size = new System.Drawing.Size(506, 341);
            this.listViewUsuarios.TabIndex = 3;
            this.listViewUsuarios.UseCompatibleStateImageBehavior = false;
            this.listViewUsuarios.View = System.Windows.Forms.View.Details;
            // 
            // chCodigo
            // 
            this.chCodigo.Text = "Código";
            this.chCodigo.Width = 80;
            // 
            // chAcesso
            // 
            this.chAcesso.Text = "Acesso";
            this.chAcesso.Width = 96;
            // 
            // chNome
            // 
            this.chNome.Text = "Nome";
            this.chNome.Width = 161;
            // 
            // chInfo
            // 
            this.chInfo.Text = "Informação";
            this.chInfo.Width = 200;
            // 
            // MouseBtDirLisview
            // 
            this.MouseBtDirLisview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MouseBtDirLisview_Editar,
            this.MouseBtDirLisview_Excluir});
            this.MouseBtDirLisview.Name = "MouseBtDirLisview";
            this.MouseBtDirLisview.Size = new System.Drawing.Size(110, 48);
            // 
            // MouseBtDirLisview_Editar
            // 
            this.MouseBtDirLisview_Editar.Name = "MouseBtDirLisview_Editar";
            this.MouseBtDirLisview_Editar.Size = new System.Drawing.Size(109, 22);
            this.MouseBtDirLisview_Editar.Text = "Editar";
            this.MouseBtDirLisview_Editar.Click += new System.EventHandler(this.MouseBtDirLisview_Editar_Click);
            // 
            // MouseBtDirLisview_Excluir
            // 
            this.MouseBtDirLisview_Excluir.Name = "MouseBtDirLisview_Excluir";
            this.MouseBtDirLisview_Excluir.Size = new System.Drawing.Size(109, 22);
            this.MouseBtDirLisview_Excluir.Text = "Excluir";
            this.MouseBtDirLisview_Excluir.Click += new System.EventHandler(this.MouseBtDirLisview_Excluir_Click);
            // 
            // groupBoxIncluir
            // 
            this.groupBoxIncluir.Controls.Add(this.checkBoxVisualizarSenha);
            this.groupBoxIncluir.Controls.Add(this.tbSenha);
            this.groupBoxIncluir.Controls.Add(this.label5);
            this.groupBoxIncluir.Controls.Add(this.comboBoxAcesso);
            this.groupBoxIncluir.Controls.Add(this.label4);
            this.groupBoxIncluir.Controls.Add(this.btIncluir);
            this.groupBoxIncluir.Controls.Add(this.label1);
            this.groupBoxIncluir.Controls.Add(this.tbInfo);
            this.groupBoxIncluir.Controls.Add(this.label2);
            this.groupBoxIncluir.Controls.Add(this.tbNome);
            this.groupBoxIncluir.Controls.Add(this.label3);
            this.groupBoxIncluir.Controls.Add(this.tbCodigo);
            this.groupBoxIncluir.Location = new System.Drawing.Point(524, 12);
            this.groupBoxIncluir.Name = "groupBoxIncluir";
            this.groupBoxIncluir.Size = new System.Drawing.Size(347, 242);
            this.groupBoxIncluir.TabIndex = 2;
            this.groupBoxIncluir.TabStop = false;
            this.groupBoxIncluir.Text = "Incluir Usuário";
            // 
            // checkBoxVisualizarSenha
            // 
            this.checkBoxVisualizarSenha.AutoSize = true;
            this.checkBoxVisualizarSenha.Location = new System.Drawing.Point(157, 212);
            this.checkBoxVisualizarSenha.Name = "checkBoxVisualizarSenha";
            this.checkBoxVisualizarSenha.Size = new System.Drawing.Size(70, 17);
            this.checkBoxVisualizarSenha.TabIndex = 13;
            this.checkBoxVisualizarSenha.Text = "Visualizar";
            this.checkBoxVisualizarSenha.UseVisualStyleBackColor = true;
            this.checkBoxVisualizarSenha.CheckedChanged += new System.EventHandler(this.checkBoxVisualizarSenha_CheckedChanged);
            // 
            // tbSenha
            // 
            this.tbSenha.Location = new System.Drawing.Point(9, 210);
            this.tbSenha.Name = "tbSenha";
            this.tbSenha.Size = new System.Drawing.Size(142, 20);
            this.tbSenha.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 194);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(38, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Senha";
            // 
            // comboBoxAcesso
            // 
            this.comboBoxAcesso.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxAcesso.FormattingEnabled = true;
            this.comboBoxAcesso.Location = new System.Drawing.Point(138, 32);
            this.comboBoxAcesso.Name = "comboBoxAcesso";
            this.comboBoxAcesso.Size = new System.Drawing.Size(84, 21);
            this.comboBoxAcesso.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(137, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "Acesso";
            // 
            // btIncluir
            // 
            this.btIncluir.Location = new System.Drawing.Point(265, 208);
            this.btIncluir.Name = "btIncluir";
            this.btIncluir.Size = new System.Drawing.Size(75, 23);
            this.btIncluir.TabIndex = 8;
            this.btIncluir.Text = "Incluir";
            this.btIncluir.UseVisualStyleBackColor = true;
            this.btIncluir.Click += new System.EventHandler(this.btIncluir_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(92, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Código do usuário";
            // 
            // tbInfo
            // 
            this.tbInfo.Location = new System.Drawing.Point(9, 152);
            this.tbInfo.Name = "tbInfo";
            this.tbInfo.Size = new System.Drawing.Size(331, 20);
            this.tbInfo.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(87, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Nome do usuário";
            // 
            // tbNome
            // 
            this.tbNome.Location = new System.Drawing.Point(9, 90);
            this.tbNome.Name = "tbNome";
            this.tbNome.Size = new System.Drawing.Size(331, 20);
            this.tbNome.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 136);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(60, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Informação";
            // 
            // tbCodigo
            // 
            this.tbCodigo.Location = new System.Drawing.Point(9, 32);
            this.tbCodigo.Name = "tbCodigo";
            this.tbCodigo.Size = new System.Drawing.Size(89, 20);
            this.tbCodigo.TabIndex = 3;
            // 
            // EditorUsuario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(880, 361);
            this.Controls.Add(this.listViewUsuarios);
            this.Controls.Add(this.groupBoxIncluir);
            this.Name = "EditorUsuario";
            this.Text = "EditorUsuario";
            this.Shown += new System.EventHandler(this.EditorUsuario_Shown);
            this.MouseBtDirLisview.ResumeLayout(false);
            this.groupBoxIncluir.ResumeLayout(false);
            this.groupBoxIncluir.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView listViewUsuarios;
        private System.Windows.Forms.ColumnHeader chCodigo;
        private System.Windows.Forms.ColumnHeader chNome;
        private System.Windows.Forms.ColumnHeader chInfo;
        private System.Windows.Forms.ContextMenuStrip MouseBtDirLisview;
        private System.Windows.Forms.ToolStripMenuItem MouseBtDirLisview_Editar;
        private System.Windows.Forms.ToolStripMenuItem MouseBtDirLisview_Excluir;
        private System.Windows.Forms.GroupBox groupBoxIncluir;
        private System.Windows.Forms.Button btIncluir;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbInfo;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbNome;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbCodigo;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ColumnHeader chAcesso;
        private System.Windows.Forms.TextBox tbSenha;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBoxAcesso;
        private System.Windows.Forms.CheckBox checkBoxVisualizarSenha;
    }
}
