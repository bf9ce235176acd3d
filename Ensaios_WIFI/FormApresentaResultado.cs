/*
 * Shows a test result as a vertical stack of group controls inside a scrolling panel, then sizes
 * the window to fit them. The constructor only stores its arguments, and nothing is built until
 * the Shown event, which InitializeComponent wires up. On Shown, the complete result is fetched
 * once. One group is added per HP entry, one per GB entry, and a single TF group, each section
 * only when its data is non-null.
 */
namespace Ensaios_WIFI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.ComponentModel;

    public class FormApresentaResultado : Form
    {
        private System.Windows.Forms.ToolStrip toolStripApresentaResultado;

        private Form1 form;         // Form 1
        private Resultado_Final resultado;

        private System.Windows.Forms.Panel panel;


        public FormApresentaResultado(Form1 _form, Resultado_Final _resultado)
        {
            this.InitializeComponent();

            this.form = _form;
            this.resultado = _resultado;
        }

        private System.ComponentModel.IContainer components = null;


        private void FormApresentaResultado_Shown(object sender, EventArgs e)
        {
            // Running top edge for the next group; each added group advances it by its height plus
            // a 10-pixel gap.
            int y = 10;
            int largura = 0;

            HGF_Resultado_Completo result = this.resultado.hgf_busca_resultado_completo();

            // Tensão suportável (HP)
            if (result.resultado_HP != null)
            {
                int largura_grupo = 0;
                for (int loop=0;loop <result.resultado_HP.Length;loop++)
                { 
                    GrupoApresentacaoHGF148_HP grupoApresentacao = new GrupoApresentacaoHGF148_HP(result, loop);
                    grupoApresentacao.Location = new Point(15, y);
                    this.panel.Controls.Add(grupoApresentacao);
                    y += grupoApresentacao.Height + 10;
                    // Keeps the width of the last group in the section, so the section width is
                    // taken from that one group; an empty array leaves 0, which still yields a
                    // width of 60.
                    largura_grupo = grupoApresentacao.Width;
                }
                // Form width is the widest section plus 60, e.g. a 400-pixel group gives 460.
                if (largura < (largura_grupo+60)) largura = largura_grupo+60;
                
            }

            // Continuidade de aterramento (GB)

            if (result.resultado_GB != null)
            {
                int largura_grupo = 0;
                for (int loop = 0; loop < result.resultado_GB.Length; loop++)
                {
                    GrupoApresentacaoHGF148_GB grupoApresentacao = new GrupoApresentacaoHGF148_GB(result, loop);
                    grupoApresentacao.Location = new Point(15, y);
                    this.panel.Controls.Add(grupoApresentacao);
                    y += grupoApresentacao.Height + 10;
                    largura_grupo = grupoApresentacao.Width;
                }
                if (largura < (largura_grupo + 60)) largura = largura_grupo + 60;

            }

            // Teste funcional (TF)

            if (result.resultado_TF != null)
            {
                GrupoApresentacaoHGF148_TF grupoApresentacao = new GrupoApresentacaoHGF148_TF(result);
                grupoApresentacao.Location = new Point(15, y);
                this.panel.Controls.Add(grupoApresentacao);
                y += grupoApresentacao.Height + 10;
                if (largura < (grupoApresentacao.Width + 60)) largura = grupoApresentacao.Width + 60;

            }

            // The 70 extra pixels have to cover the 25-pixel tool strip and the window frame on
            // top of the stacked groups.
            this.Height = y + 70;
            this.Width = largura;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel is added before the tool strip, so the strip docks first and the panel fills
        /// the remaining area; AutoScroll lets groups beyond the window height be scrolled into
        /// view.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripApresentaResultado = new ToolStrip();
            this.panel = new Panel();

            this.SuspendLayout();

            //
            // toolStripApresentaResultado
            //
            this.toolStripApresentaResultado.Location = new System.Drawing.Point(0, 0);
            this.toolStripApresentaResultado.Name = "toolStripApresentaResultado";
            this.toolStripApresentaResultado.Size = new System.Drawing.Size(325, 25);
            this.toolStripApresentaResultado.TabIndex = 0;
            this.toolStripApresentaResultado.Text = "toolStrip1";
            //
            // panel
            //
            this.panel.AutoScroll = true;
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 25);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(325, 96);
            this.panel.TabIndex = 2;
            //
            // Form
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(325, 121);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.toolStripApresentaResultado);
            this.Name = "FormApresentaResultado";
            this.Text = "Resultado";
            this.Shown += new System.EventHandler(FormApresentaResultado_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
