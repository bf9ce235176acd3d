/*
 * Markers 0x01 and 0x02; the values in Marcador_Resultado_HGF start after them.
 */
namespace Ensaios_WIFI
{
    public static class Marcador_Resultado_Padrao
    {

        public const byte MODELO_EQUIPAMENTO = 0x01;
        public const byte NUMERO_SERIE = 0x02;
    }
}
