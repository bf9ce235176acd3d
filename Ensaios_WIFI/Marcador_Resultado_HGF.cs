/*
 * Byte markers for HGF result values. They start at 0x03, after the two values in
 * Marcador_Resultado_Padrao, so no value repeats between the two classes.
 */
namespace Ensaios_WIFI
{
    public static class Marcador_Resultado_HGF
    {
        public const byte DATA = 0x03;
        public const byte RESULTADO_FINAL = 0x04;
        public const byte DESCRICAO = 0x05;
        public const byte ID = 0x06;
        public const byte HP_ORDEM_RESULTADO = 0x07;
        public const byte HP_QUANTIDADE_MEDIDAS = 0x08;
        public const byte HP_RESULTADO = 0x09;
        /// <summary>
        /// 0x0A is skipped between HP_RESULTADO and this marker, and 0x0D is skipped before the GB
        /// group.
        /// </summary>
        public const byte HP_RESULTADO_TENSAO = 0x0B;
        public const byte HP_RESULTADO_CORRENTE = 0x0C;
        public const byte GB_ORDEM_RESULTADO = 0x0E;
        public const byte GB_QUANTIDADE_MEDIDAS = 0x0F;
        public const byte GB_RESULTADO = 0x10;
        public const byte GB_RESULTADO_CORRENTE = 0x11;
        public const byte GB_RESULTADO_RESISTENCIA = 0x12;
        public const byte TF_HABILITADO = 0x13;
        public const byte TF_RESULTADO = 0x14;
        public const byte TF_RESULTADO_V = 0x15;
        public const byte TF_RESULTADO_I = 0x16;
        public const byte TF_RESULTADO_PAP = 0x17;
        public const byte TF_RESULTADO_PAT = 0x18;
        public const byte TF_RESULTADO_FP = 0x19;
        public const byte POSICAO_MEMORIA = 0x1A;

    }
}
