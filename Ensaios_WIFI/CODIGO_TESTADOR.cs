/*
 * Byte codes for tester models, all distinct. Utils.Nome_Modelo_Equipamento switches on them to
 * get a model name, and a switch needs its case values to differ.
 */
using System;

namespace Ensaios_WIFI
{
    public static class CODIGO_TESTADOR
    {
        public const Byte LGI2000 = 0x0069;
        public const Byte HGI7000 = 0x0068;
        public const Byte HP7100 = 0x0070;
        public const Byte GBT7200 = 0x0067;
        public const Byte LCT7300 = 0x006C;
        public const Byte HG371 = 0x0033;
        public const Byte HG371TF371 = 0x0074;
        public const Byte QUALQUER = 0x0071;
        public const Byte HGF148 = 0x0038;
        public const Byte LGI3000 = 0x0036;

    }  
}
