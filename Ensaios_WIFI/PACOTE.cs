/*
 * Byte packet types from 0x00 to 0x0C, consecutive and with none repeated. DEFAULT takes 0x00.
 */
namespace Ensaios_WIFI
{
    public static class PACOTE
    {
        public const byte DEFAULT = 0x00;
        public const byte HEARTBEAT = 0x01;
        public const byte INFO_EQUIP = 0x02;
        public const byte RESULTADO_ENSAIO = 0x03;
        public const byte EQUIP_ENSAIANDO = 0x04;
        /// <summary>
        /// The CONFIG_ types form a contiguous block from 0x05 to 0x09.
        /// </summary>
        public const byte CONFIG_GRAVAR_MEMORIA = 0x05;
        public const byte CONFIG_EXECUTAR = 0x06;
        public const byte CONFIG_MODO_INCORRETO = 0x07;
        public const byte CONFIG_ERRO_TF = 0x08;
        public const byte CONFIG_PINO_BLOQUEIO = 0x09;
        public const byte OCUPADO = 0x0A;
        public const byte AGUARDANDO_OPERADOR = 0x0B;
        public const byte REENVIAR = 0x0C;
}
}
