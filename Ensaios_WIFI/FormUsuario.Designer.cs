namespace Ensaios_WIFI
{
    partial class FormUsuario
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewUsuarios = new System.Windows.Forms.ListView();
            this.chCodigo = new System.Windows.Forms.ColumnHeader();
            this.chNome = new System.Windows.Forms.ColumnHeader();
            this.chInfo = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewUsuarios
            // 
            this.listViewUsuarios.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewUsuarios.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chCodigo,
            this.chNome,
            this.chInfo});
            this.listViewUsuarios.FullRowSelect = true;
            this.listViewUsuarios.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewUsuarios.HideSelection = false;
            this.listViewUsuarios.Location = new System.Drawing.Point(12, 12);
            this.listViewUsuarios.Name = "listViewUsuarios";
            this.listViewUsuarios.Scrollable = false;
            this.listViewUsuarios.Size = new System.Drawing.Size(484, 458);
            this.listViewUsuarios.TabIndex = 33;
            this.listViewUsuarios.UseCompatibleStateImageBehavior = false;
            this.listViewUsuarios.View = System.Windows.Forms.View.Details;
            // 
            // chCodigo
            // 
            this.chCodigo.Text = "Código";
            this.chCodigo.Width = 80;
            // 
            // chNome
            // 
            this.chNome.Text = "Nome";
            this.chNome.Width = 200;
            // 
            // chInfo
            // 
            this.chInfo.Text = "Informação";
            this.chInfo.Width = 200;
            // 
            // FormUsuario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(508, 482);
            this.Controls.Add(this.listViewUsuarios);
            this.Name = "FormUsuario";
            this.Text = "Usuários cadastrados";
            this.Shown += new System.EventHandler(this.FormUsuario_Shown);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.ListView listViewUsuarios;
        private System.Windows.Forms.ColumnHeader chCodigo;
        private System.Windows.Forms.ColumnHeader chNome;
        private System.Windows.Forms.ColumnHeader chInfo;
    }
}
