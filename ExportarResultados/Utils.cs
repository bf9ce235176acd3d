/*
 * Maps a tester code byte from CODIGO_TESTADOR to text spelled like the constant's name, or to
 * "DESCONHECIDO" for any other byte; extrai_valor uses it for the model field.
 */
using Serilog;
using System.Windows.Forms;

namespace ExportarResultados
{
    static class Utils
    {
        /// <summary>
        /// Every case returns, so only unmatched codes reach the final return; for example 112
        /// gives "HP7100" and 113 gives "QUALQUER".
        /// </summary>
        public static string Nome_Modelo_Equipamento(byte modelo)
        {
            switch (modelo)
            {
                case CODIGO_TESTADOR.LGI2000:
                    return "LGI2000";
                case CODIGO_TESTADOR.HGI7000:
                    return "HGI7000";
                case CODIGO_TESTADOR.HP7100:
                    return "HP7100";
                case CODIGO_TESTADOR.GBT7200:
                    return "GBT7200";
                case CODIGO_TESTADOR.LCT7300:
                    return "LCT7300";
                case CODIGO_TESTADOR.HG371:
                    return "HG371";
                case CODIGO_TESTADOR.HG371TF371:
                    return "HG371TF371";
                case CODIGO_TESTADOR.QUALQUER:
                    return "QUALQUER";
                case CODIGO_TESTADOR.HGF148:
                    return "HGF148";
                case CODIGO_TESTADOR.LGI3000:
                    return "LGI3000";
            }
            return "DESCONHECIDO";
        }
    }

}
