/*
 * Builds a read-only panel for one GB result, picked by pos from the resultado_GB and
 * configuracao_GB.valores lists of an HGF_Resultado_Completo. The constructor fills the limit
 * boxes from the configuration, or shows dashes and the description when there is none. It then
 * fills the result boxes from strings shaped like prefix_value, colours each result green or red,
 * and appends units only at the very end. Resistance is multiplied by 1000 so it reads in mΩ,
 * while current is shown unscaled in A.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ensaios_WIFI
{
    public partial class GrupoApresentacaoHGF148_GB : UserControl
    {
        public GrupoApresentacaoHGF148_GB(HGF_Resultado_Completo resultado_final, int pos)
        {
            InitializeComponent();

            // Without a configuration there are no limits to show, so the time label is reused for
            // the description.
            if(resultado_final.configuracao_GB == null)
            {
                labelDescTemp.Text = "Descrição";
                labelTempo.Text = resultado_final.descricao;
                richTextBoxRMIN.Text = "-----";
                richTextBoxRMAX.Text = "-----";
                richTextBoxIMIN.Text = "-----";
                richTextBoxIMAX.Text = "-----";

            }
            else
            {
                labelTempo.Text = resultado_final.configuracao_GB.tempo + " s";
                richTextBoxRMIN.Text = "0";
                // float.Parse throws on unreadable text, unlike the TryParse calls below; a
                // configured r of 0.25 shows as 250.
                richTextBoxRMAX.Text = ((float.Parse(resultado_final.configuracao_GB.valores[pos].r)) * 1000).ToString();

                richTextBoxIMIN.Text = "0";
                richTextBoxIMAX.Text = resultado_final.configuracao_GB.valores[pos].i;
            }

            string[] split1;


            // Element 1 of the split is read, so each result string needs an underscore; R_0.25
            // shows 250.
            split1 = resultado_final.resultado_GB[pos].r.Split('_');
            richTextBoxRRESULTADO.Text = multiplica_valor_por_1000(split1[1]);

            split1 = resultado_final.resultado_GB[pos].i.Split('_');
            richTextBoxIRESULTADO.Text = split1[1];

            split1 = resultado_final.resultado_GB[pos].resultado.Split('_');

            // A reported approval turns both results green without checking the limits.
            if (split1[1] == "APROVADO")
            {
                richTextBoxRRESULTADO.ForeColor = Color.Green;
                richTextBoxIRESULTADO.ForeColor = Color.Green;
            }
            else
            {
                // Without limits, only the current is marked red.
                if (resultado_final.configuracao_GB == null)
                {
                    richTextBoxRRESULTADO.ForeColor = Color.Green;
                    richTextBoxIRESULTADO.ForeColor = Color.Red;
                }
                else
                {
                    float val_min;
                    float val_max;
                    float val_result;

                    // These parses must run before the units are appended, since text like 250 mΩ
                    // would not parse; any unreadable box counts as 0.
                    if (!float.TryParse(richTextBoxRMIN.Text, out val_min)) val_min = 0;
                    if (!float.TryParse(richTextBoxRMAX.Text, out val_max)) val_max = 0;
                    if (!float.TryParse(richTextBoxRRESULTADO.Text, out val_result)) val_result = 0;

                    // A resistance of 0, including an unreadable one, is red even when the minimum
                    // is 0.
                    if (val_result == 0) richTextBoxRRESULTADO.ForeColor = Color.Red;
                    else
                    {
                        if ((val_result < val_min) || (val_result > val_max)) richTextBoxRRESULTADO.ForeColor = Color.Red;
                        else richTextBoxRRESULTADO.ForeColor = Color.Green;
                    }

                    if (!float.TryParse(richTextBoxIMIN.Text, out val_min)) val_min = 0;
                    if (!float.TryParse(richTextBoxIMAX.Text, out val_max)) val_max = 0;

                    if (!float.TryParse(richTextBoxIRESULTADO.Text, out val_result)) val_result = 0;

                    // Current has no zero check, so 0 passes when the minimum is 0.
                    if ((val_result < val_min) || (val_result > val_max)) richTextBoxIRESULTADO.ForeColor = Color.Red;
                    else richTextBoxIRESULTADO.ForeColor = Color.Green;
                }


            }


            if (resultado_final.configuracao_GB != null)
            {
                //Unidades
                richTextBoxRMIN.Text += " mΩ";
                richTextBoxRMAX.Text += " mΩ";

                richTextBoxIMIN.Text += " A";
                richTextBoxIMAX.Text += " A";
            }

            // Result boxes always get units, while limit boxes keep their dashes when there is no
            // configuration.
            richTextBoxRRESULTADO.Text += " mΩ";
            richTextBoxIRESULTADO.Text += " A";

        }

        private String multiplica_valor_por_1000(String valor)
        {
            // Unreadable input yields "0" rather than an exception; "0.25" returns "250".
            float val;
            if (!float.TryParse(valor, out val)) val = 0;
            return string.Format("{0}", val * 1000);
        }
    }
}
