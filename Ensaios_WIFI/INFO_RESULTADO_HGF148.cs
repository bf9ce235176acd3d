/*
 * Consecutive int indexes from 0x01 to 0x29, with 0x00 unused, one for each value of an HGF148
 * result. The order is the shared fields, the GB and HP verdicts, the TF values, and then the GB
 * and HP measurement pairs.
 */
namespace Ensaios_WIFI
{
    public static class INFO_RESULTADO_HGF148
    {
        public const int MODELO_EQUIPAMENTO = 0x01;
        public const int NUMERO_SERIE = 0x02;
        public const int DATA = 0x03;
        public const int RESULTADO_FINAL = 0x04;
        public const int DESCRICAO = 0x05;
        /// <summary>
        /// The five GB verdicts use 0x06 to 0x0A and the five HP verdicts use 0x0B to 0x0F. So
        /// channel n sits at 0x05+n for GB and at 0x0A+n for HP.
        /// </summary>
        public const int GB1_RESULTADO = 0x06;
        public const int GB2_RESULTADO = 0x07;
        public const int GB3_RESULTADO = 0x08;
        public const int GB4_RESULTADO = 0x09;
        public const int GB5_RESULTADO = 0x0A;
        public const int HP1_RESULTADO = 0x0B;
        public const int HP2_RESULTADO = 0x0C;
        public const int HP3_RESULTADO = 0x0D;
        public const int HP4_RESULTADO = 0x0E;
        public const int HP5_RESULTADO = 0x0F;
        public const int TF_MEDIDA = 0x10;
        public const int TF_TENSAO = 0x11;
        public const int TF_CORRENTE = 0x12;
        public const int TF_PAP = 0x13;
        public const int TF_PAT = 0x14;
        public const int TF_FP = 0x15;
        /// <summary>
        /// Each GB channel takes two adjacent slots: the current is at 0x16 + 2(n-1) and the
        /// resistance is one above it. For n=3 that gives 0x16+4 = 0x1A and 0x1B.
        /// </summary>
        public const int GB1_CORRENTE = 0x16;
        public const int GB1_RESISTENCIA = 0x17;
        public const int GB2_CORRENTE = 0x18;
        public const int GB2_RESISTENCIA = 0x19;
        public const int GB3_CORRENTE = 0x1A;
        public const int GB3_RESISTENCIA = 0x1B;
        public const int GB4_CORRENTE = 0x1C;
        public const int GB4_RESISTENCIA = 0x1D;
        public const int GB5_CORRENTE = 0x1E;
        public const int GB5_RESISTENCIA = 0x1F;
        /// <summary>
        /// The HP pairs use the same stride, starting from 0x20. HP5 gives 0x20+8 = 0x28 for
        /// voltage and 0x29 for current.
        /// </summary>
        public const int HP1_TENSAO = 0x20;
        public const int HP1_CORRENTE = 0x21;
        public const int HP2_TENSAO = 0x22;
        public const int HP2_CORRENTE = 0x23;
        public const int HP3_TENSAO = 0x24;
        public const int HP3_CORRENTE = 0x25;
        public const int HP4_TENSAO = 0x26;
        public const int HP4_CORRENTE = 0x27;
        public const int HP5_TENSAO = 0x28;
        public const int HP5_CORRENTE = 0x29;
        
    }
}
