/*
 * Byte codes for tester models; Resultado_Final reads one from the first byte of the model field,
 * and Utils.Nome_Modelo_Equipamento turns it into the matching name.
 */
namespace ExportarResultados
{
    public static class CODIGO_TESTADOR
    {
        public const byte LGI2000 = 105;
        public const byte HGI7000 = 104;
        public const byte HP7100 = 112;
        public const byte GBT7200 = 103;
        public const byte LCT7300 = 108;
        public const byte HG371 = 51;
        public const byte HG371TF371 = 116;
        public const byte QUALQUER = 113;
        public const byte HGF148 = 56;
        public const byte LGI3000 = 54;
    }
}
