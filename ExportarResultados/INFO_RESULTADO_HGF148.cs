/*
 * Integer positions 1 through 41 for the fields of an HGF148 result. They run from identification
 * and overall fields, to pass or fail results for five GB and five HP slots, to the TF values, and
 * then to each slot's readings. Values 1 to 5 match the equally named markers in Marcadores.
 */
using System.Windows.Forms;

namespace ExportarResultados
{
    public static class INFO_RESULTADO_HGF148
    {
        public const int MODELO_EQUIPAMENTO = 1;
        public const int NUMERO_SERIE = 2;
        public const int DATA = 3;
        public const int RESULTADO_FINAL = 4;
        public const int DESCRICAO = 5;
        public const int GB1_RESULTADO = 6;
        public const int GB2_RESULTADO = 7;
        public const int GB3_RESULTADO = 8;
        public const int GB4_RESULTADO = 9;
        public const int GB5_RESULTADO = 10;
        public const int HP1_RESULTADO = 11;
        public const int HP2_RESULTADO = 12;
        public const int HP3_RESULTADO = 13;
        public const int HP4_RESULTADO = 14;
        public const int HP5_RESULTADO = 15;
        public const int TF_MEDIDA = 16;
        public const int TF_TENSAO = 17;
        public const int TF_CORRENTE = 18;
        public const int TF_PAP = 19;
        public const int TF_PAT = 20;
        public const int TF_FP = 21;
        /// <summary>
        /// Each GB slot takes two consecutive numbers, current then resistance, so slot k's current
        /// is 20 + 2k: slot 1 gives 22 and slot 5 gives 30.
        /// </summary>
        public const int GB1_CORRENTE = 22;
        public const int GB1_RESISTENCIA = 23;
        public const int GB2_CORRENTE = 24;
        public const int GB2_RESISTENCIA = 25;
        public const int GB3_CORRENTE = 26;
        public const int GB3_RESISTENCIA = 27;
        public const int GB4_CORRENTE = 28;
        public const int GB4_RESISTENCIA = 29;
        public const int GB5_CORRENTE = 30;
        public const int GB5_RESISTENCIA = 31;
        /// <summary>
        /// HP slots follow the same pattern after GB, with voltage at 30 + 2k and current at 31 +
        /// 2k, so slot 5 ends the list at 41.
        /// </summary>
        public const int HP1_TENSAO = 32;
        public const int HP1_CORRENTE = 33;
        public const int HP2_TENSAO = 34;
        public const int HP2_CORRENTE = 35;
        public const int HP3_TENSAO = 36;
        public const int HP3_CORRENTE = 37;
        public const int HP4_TENSAO = 38;
        public const int HP4_CORRENTE = 39;
        public const int HP5_TENSAO = 40;
        public const int HP5_CORRENTE = 41;
    }
    
}
