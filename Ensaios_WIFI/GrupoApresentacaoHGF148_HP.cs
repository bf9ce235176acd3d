/*
 * Builds a read-only panel for one HP result, picked by pos from resultado_HP and
 * configuracao_HP.valores of an HGF_Resultado_Completo. Limit and result strings arrive split by
 * underscores, and only the second field is shown. Current is multiplied by 1000 so it reads in
 * mA; this applies both to the configured ifalha, through converte_valor_corrente, and to the
 * measured i. Voltage is shown as received in V. Colours are decided from the box texts before
 * units are appended at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ensaios_WIFI
{
    public partial class GrupoApresentacaoHGF148_HP : UserControl
    {
        public GrupoApresentacaoHGF148_HP(HGF_Resultado_Completo resultado_final, int pos )
        {
            InitializeComponent();

            string[] split1;

            // Without a configuration, the time label is reused for the description and the limit
            // boxes get placeholders.
            if(resultado_final.configuracao_HP == null)
            {
                labelDescTemp.Text = "Descrição";
                labelTempo.Text = resultado_final.descricao;
                richTextBoxVMIN.Text = "-----";
                richTextBoxVMAX.Text = "-----";
                richTextBoxIMIN.Text = "-----";
                richTextBoxIMAX.Text = "-----";

            }
            else
            {
                labelTempo.Text = resultado_final.configuracao_HP.tempo + " s";
                // Element 1 is read, so vmin and vmax must contain an underscore or this throws.
                split1 = resultado_final.configuracao_HP.valores[pos].vmin.Split('_');
                richTextBoxVMIN.Text = split1[1];
                split1 = resultado_final.configuracao_HP.valores[pos].vmax.Split('_');
                richTextBoxVMAX.Text = split1[1];

                richTextBoxIMIN.Text = "0";
                // converte_valor_corrente keeps the prefix, so its output is split again; an
                // ifalha of I_0.25 shows 250.
                split1 = converte_valor_corrente(resultado_final.configuracao_HP.valores[pos].ifalha).Split('_');
                richTextBoxIMAX.Text = split1[1];
            }

            split1 = resultado_final.resultado_HP[pos].v.Split('_');
            richTextBoxVRESULTADO.Text = split1[1];

            split1 = resultado_final.resultado_HP[pos].i.Split('_');
            float val_i;
            // Measured current is scaled the same way, but unreadable text becomes "0" instead of
            // throwing.
            if (float.TryParse(split1[1], out val_i))
            {
                val_i = val_i * 1000;
                split1[1] = val_i.ToString();
            }
            else split1[1] = "0";
            richTextBoxIRESULTADO.Text = split1[1];

            split1 = resultado_final.resultado_HP[pos].resultado.Split('_');
            // A reported approval turns both results green without checking the limits.
            if (split1[1] == "APROVADO")
            {
                richTextBoxVRESULTADO.ForeColor = Color.Green;
                richTextBoxIRESULTADO.ForeColor = Color.Green;
            }
            else
            {
                // Without limits, only the current is marked red.
                if (resultado_final.configuracao_HP == null)
                {
                    richTextBoxVRESULTADO.ForeColor = Color.Green;
                    richTextBoxIRESULTADO.ForeColor = Color.Red;
                }
                else
                {
                    float val_min;
                    float val_max;
                    float val_result;

                    // Parsing must happen before units are appended, as "12 V" would not parse;
                    // any unreadable box counts as 0.
                    if (!float.TryParse(richTextBoxVMIN.Text, out val_min)) val_min = 0;
                    if (!float.TryParse(richTextBoxVMAX.Text, out val_max)) val_max = 0;
                    if (!float.TryParse(richTextBoxVRESULTADO.Text, out val_result)) val_result = 0;

                    // A voltage of 0, including an unreadable one, is red regardless of the
                    // limits.
                    if (val_result == 0) richTextBoxVRESULTADO.ForeColor = Color.Red;
                    else 
                    {
                        if ((val_result < val_min) || (val_result > val_max)) richTextBoxVRESULTADO.ForeColor = Color.Red;
                        else richTextBoxVRESULTADO.ForeColor = Color.Green;
                    }

                    if (!float.TryParse(richTextBoxIMIN.Text, out val_min)) val_min = 0;
                    if (!float.TryParse(richTextBoxIMAX.Text, out val_max)) val_max = 0;
                    if (!float.TryParse(richTextBoxIRESULTADO.Text, out val_result)) val_result = 0;

                    // Current has no zero check, and IMIN is 0, so a 0 mA reading passes if IMAX
                    // is not negative.
                    if ((val_result < val_min) || (val_result > val_max)) richTextBoxIRESULTADO.ForeColor = Color.Red;
                    else richTextBoxIRESULTADO.ForeColor = Color.Green;
                }


            }

            //unidades
            if (resultado_final.configuracao_HP != null)
            {
                richTextBoxVMIN.Text += " V";
                richTextBoxVMAX.Text += " V";

                richTextBoxIMIN.Text += " mA";
                richTextBoxIMAX.Text += " mA";
            }
            // Result boxes always get units, while limit boxes keep their dashes when there is no
            // configuration.
            richTextBoxVRESULTADO.Text += " V";
            richTextBoxIRESULTADO.Text += " mA";

        }

        private String converte_valor_corrente(String valor)
        {
            string[] split1 = valor.Split('_');
            float val = 0;
            // If parsing fails, TryParse leaves val at 0, so the result is prefix_0; input without
            // an underscore throws at split1[1].
            if (float.TryParse(split1[1], out val)) val = val * 1000;
            return string.Format("{0}_{1}", split1[0], val);
        }
    }
}
