/*
 * Consecutive int indexes from 0 to 4, one for each piece of equipment information.
 */
namespace Ensaios_WIFI
{
    public static class INFO_EQUIP
    {
        public const int IP = 0x00;
        public const int ENSAIO = 0x01;
        public const int TESTADOR = 0x02;
        public const int MODELO = 0x03;
        public const int PING = 0x04;
    }
}
