/*
 * Builds a read-only panel for one finished TF test from an HGF_Resultado_Completo, with minimum,
 * maximum and measured columns for voltage, current, apparent power, active power and power
 * factor. Everything is filled once in the constructor: the limit columns come from
 * configuracao_TF, the measured column from resultado_TF, and then each measured box is coloured.
 * When the overall code is "APROVADO" every measured box turns green. Otherwise, without a
 * configuration, the failure code picks which box turns red. With a configuration, compara_valores
 * checks each measured value against its own limits.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ensaios_WIFI
{
    public partial class GrupoApresentacaoHGF148_TF : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Fills the whole control and holds every label and text box, as InitializeComponent adds
        /// them all to it.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxHGF148_TF;
        private System.Windows.Forms.RichTextBox richTextBoxIMAX;
        private System.Windows.Forms.RichTextBox richTextBoxIMIN;
        private System.Windows.Forms.RichTextBox richTextBoxVMAX;
        private System.Windows.Forms.RichTextBox richTextBoxVMIN;
        private System.Windows.Forms.RichTextBox richTextBoxIRESULTADO;
        private System.Windows.Forms.RichTextBox richTextBoxVRESULTADO;
        private System.Windows.Forms.Label labelTempo;
        private System.Windows.Forms.Label labelDescTemp;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelILIM;
        private System.Windows.Forms.Label labelIL;
        private System.Windows.Forms.Label labelVLIM;
        private System.Windows.Forms.Label labelVL;
        private System.Windows.Forms.Label labelTomada;
        private System.Windows.Forms.Label labelTom;
        private System.Windows.Forms.RichTextBox richTextBoxFPMAX;
        private System.Windows.Forms.RichTextBox richTextBoxFPMIN;
        private System.Windows.Forms.RichTextBox richTextBoxFPRESULTADO;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.RichTextBox richTextBoxPATMAX;
        private System.Windows.Forms.RichTextBox richTextBoxPATMIN;
        private System.Windows.Forms.RichTextBox richTextBoxPAPMAX;
        private System.Windows.Forms.RichTextBox richTextBoxPAPMIN;
        private System.Windows.Forms.RichTextBox richTextBoxPATRESULTADO;
        private System.Windows.Forms.RichTextBox richTextBoxPAPRESULTADO;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;

        public GrupoApresentacaoHGF148_TF(HGF_Resultado_Completo resultado_final)
        {
            // Must run first, since it creates the controls that every later line writes to.
            InitializeComponent();

            // With no configuration there are no limits to show. The tomada, voltage-limit and
            // current-limit captions are hidden, the time caption is reused to show the result's
            // description, and the min/max boxes show dashes.
            if (resultado_final.configuracao_TF == null)
            {
                labelTom.Visible = false;
                labelVL.Visible = false;
                labelIL.Visible = false;
                labelDescTemp.Text = "Descrição";
                labelTempo.Text = resultado_final.descricao;
                richTextBoxVMIN.Text = "-----";
                richTextBoxVMAX.Text = "-----";
                richTextBoxIMIN.Text = "-----";
                richTextBoxIMAX.Text = "-----";
                richTextBoxPAPMIN.Text = "-----";
                richTextBoxPAPMAX.Text = "-----";
                richTextBoxPATMIN.Text = "-----";
                richTextBoxPATMAX.Text = "-----";
                richTextBoxFPMIN.Text = "-----";
                richTextBoxFPMAX.Text = "-----";
            }
            else
            {
                // Values are shown as given, with a unit suffix appended by string concatenation.
                // The apparent-power suffix is "VA" with no leading space.
                labelTempo.Text = resultado_final.configuracao_TF.tempo + " s";
                labelVLIM.Text = resultado_final.configuracao_TF.vlim + " V";
                labelILIM.Text = resultado_final.configuracao_TF.ilim + " A";
                richTextBoxVMIN.Text = resultado_final.configuracao_TF.vmin + " V";
                richTextBoxVMAX.Text = resultado_final.configuracao_TF.vmax + " V";
                richTextBoxIMIN.Text = resultado_final.configuracao_TF.imin + " A";
                richTextBoxIMAX.Text = resultado_final.configuracao_TF.imax + " A";
                richTextBoxPAPMIN.Text = resultado_final.configuracao_TF.papmin + "VA";
                richTextBoxPAPMAX.Text = resultado_final.configuracao_TF.papmax + "VA";
                richTextBoxPATMIN.Text = resultado_final.configuracao_TF.patmin + " W";
                richTextBoxPATMAX.Text = resultado_final.configuracao_TF.patmax + " W";
                // Power-factor limits get no unit, and a null value shows as an empty box rather
                // than failing.
                richTextBoxFPMIN.Text = resultado_final.configuracao_TF.fpmin ?? "";
                richTextBoxFPMAX.Text = resultado_final.configuracao_TF.fpmax ?? "";
            }

            // The measured column is filled the same way in both branches, so the unit suffixes
            // here match the limit boxes above.
            richTextBoxVRESULTADO.Text = resultado_final.resultado_TF.v + " V";
            richTextBoxIRESULTADO.Text = resultado_final.resultado_TF.i + " A";
            richTextBoxPAPRESULTADO.Text = resultado_final.resultado_TF.pap + "VA";
            richTextBoxPATRESULTADO.Text = resultado_final.resultado_TF.pat + " W";
            richTextBoxFPRESULTADO.Text = resultado_final.resultado_TF.fp ?? "";

            // Exact, case-sensitive match. An approved result paints all five measured boxes green
            // without checking them against the limits.
            if (resultado_final.resultado_TF.resultado == "APROVADO")
            {
                richTextBoxVRESULTADO.ForeColor = Color.Green;
                richTextBoxIRESULTADO.ForeColor = Color.Green;
                richTextBoxPAPRESULTADO.ForeColor = Color.Green;
                richTextBoxPATRESULTADO.ForeColor = Color.Green;
                richTextBoxFPRESULTADO.ForeColor = Color.Green;
            }
            else
            {
                // With no limits to compare, every measured box starts orange. Only the first
                // matching failure code then turns one box red. For example, "REP-IMIN" reddens
                // current and leaves the rest orange, and an unrecognised code leaves all five
                // orange.
                if (resultado_final.configuracao_TF == null)
                {
                    richTextBoxVRESULTADO.ForeColor = Color.Orange;
                    richTextBoxIRESULTADO.ForeColor = Color.Orange;
                    richTextBoxPAPRESULTADO.ForeColor = Color.Orange;
                    richTextBoxPATRESULTADO.ForeColor = Color.Orange;
                    richTextBoxFPRESULTADO.ForeColor = Color.Orange;

                    if (resultado_final.resultado_TF.resultado == "REP-VMAX" || resultado_final.resultado_TF.resultado == "REP-VMIN") 
                        richTextBoxVRESULTADO.ForeColor = Color.Red;

                    else if (resultado_final.resultado_TF.resultado == "REP-IMAX" || resultado_final.resultado_TF.resultado == "REP-IMIN")
                        richTextBoxIRESULTADO.ForeColor = Color.Red;

                    else if (resultado_final.resultado_TF.resultado == "REP-PAPMAX" || resultado_final.resultado_TF.resultado == "REP-PAPMIN")
                        richTextBoxPAPRESULTADO.ForeColor = Color.Red;

                    else if (resultado_final.resultado_TF.resultado == "REP-PATMAX" || resultado_final.resultado_TF.resultado == "REP-PATMIN")
                        richTextBoxPATRESULTADO.ForeColor = Color.Red;

                    else if (resultado_final.resultado_TF.resultado == "REP-FPMAX" || resultado_final.resultado_TF.resultado == "REP-FPMIN")
                        richTextBoxFPRESULTADO.ForeColor = Color.Red;
                }

                else
                {
                    // With a configuration, each quantity is judged on its own, so several boxes
                    // can be red at once even though only one failure code was reported. The raw
                    // fields are compared, not the box text that carries a unit suffix.
                    if (compara_valores(resultado_final.configuracao_TF.vmin, resultado_final.configuracao_TF.vmax, resultado_final.resultado_TF.v)) richTextBoxVRESULTADO.ForeColor = Color.Green;
                    else richTextBoxVRESULTADO.ForeColor = Color.Red;

                    if (compara_valores(resultado_final.configuracao_TF.imin, resultado_final.configuracao_TF.imax, resultado_final.resultado_TF.i)) richTextBoxIRESULTADO.ForeColor = Color.Green;
                    else richTextBoxIRESULTADO.ForeColor = Color.Red;


                    if (compara_valores(resultado_final.configuracao_TF.papmin, resultado_final.configuracao_TF.papmax, resultado_final.resultado_TF.pap)) richTextBoxPAPRESULTADO.ForeColor = Color.Green;
                    else richTextBoxPAPRESULTADO.ForeColor = Color.Red;

                    if (compara_valores(resultado_final.configuracao_TF.patmin, resultado_final.configuracao_TF.patmax, resultado_final.resultado_TF.pat)) richTextBoxPATRESULTADO.ForeColor = Color.Green;
                    else richTextBoxPATRESULTADO.ForeColor = Color.Red;

                    if (compara_valores(resultado_final.configuracao_TF.fpmin, resultado_final.configuracao_TF.fpmax, resultado_final.resultado_TF.fp)) richTextBoxFPRESULTADO.ForeColor = Color.Green;
                    else richTextBoxFPRESULTADO.ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Returns true when valor lies within [min, max], both ends inclusive, after parsing all
        /// three strings as float with the current culture's number format. Example: min "110", max
        /// "130", valor "127" gives true, and valor "131" gives false. If min is greater than max,
        /// nothing passes.
        /// </summary>
        private bool compara_valores(string min, string max, string valor)
        {
            float fmin = 0;
            float fmax = 0;
            float vmeio = 0;

            // A null or non-numeric string counts as 0. If both limits fail to parse, the range
            // becomes 0..0, so only a value of 0 or an unparseable value passes.
            if (!float.TryParse(min, out fmin)) fmin = 0;
            if (!float.TryParse(max, out fmax)) fmax = 0;
            if (!float.TryParse(valor, out vmeio)) vmeio = 0;

            if (vmeio >= fmin && vmeio <= fmax) return true;
            else return false;
        }
    }
}
