/*
 * Marker bytes that tag each field of a result packet. extrair_resultado stores the byte in front
 * of each value, and the lookups in Resultado_Final match entries against these constants, with
 * model and serial in Marcador_Resultado_Padrao.
 */
namespace ExportarResultados
{
    public static class Marcador_Resultado_HGF
    {
        public const byte DATA = 3;
        public const byte RESULTADO_FINAL = 4;
        public const byte DESCRICAO = 5;
        public const byte ID = 6;
        //HP
        public const byte HP_ORDEM_RESULTADO = 7;
        public const byte HP_QUANTIDADE_MEDIDAS = 8;
        public const byte HP_RESULTADO = 9;
        /// <summary>
        /// 10 and 13 are left out; extrair_resultado ends parsing when a marker position holds
        /// either byte, so such markers could not be read.
        /// </summary>
        public const byte HP_RESULTADO_TENSAO = 11;
        public const byte HP_RESULTADO_CORRENTE = 12;
        //GB
        public const byte GB_ORDEM_RESULTADO = 14;
        public const byte GB_QUANTIDADE_MEDIDAS = 15;
        public const byte GB_RESULTADO = 16;
        public const byte GB_RESULTADO_CORRENTE = 17;
        public const byte GB_RESULTADO_RESISTENCIA = 18;
        //TF
        public const byte TF_HABILITADO = 19;
        public const byte TF_RESULTADO = 20;
        public const byte TF_RESULTADO_V = 21;
        public const byte TF_RESULTADO_I = 22;
        public const byte TF_RESULTADO_PAP = 23;
        public const byte TF_RESULTADO_PAT = 24;
        public const byte TF_RESULTADO_FP = 25;

        public const byte POSICAO_MEMORIA = 26;
    }

    public static class Marcador_Resultado_Padrao
    {
        public const byte MODELO_EQUIPAMENTO = 1;
        public const byte NUMERO_SERIE = 2;
    }
}
