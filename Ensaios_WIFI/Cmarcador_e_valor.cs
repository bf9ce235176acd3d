namespace Ensaios_WIFI
{
    /// <summary>
    /// Um par marcador/valor: um campo do pacote do testador ou um item da configuração de ensaio.
    /// O construtor usa os nomes das propriedades, então o par volta igual da leitura JSON.
    /// </summary>
    public class Cmarcador_e_valor
    {
        public byte Marcador { get; set; }
        public string Valor { get; set; }

        public Cmarcador_e_valor(byte marcador, string valor)
        {
            Marcador = marcador;
            Valor = valor;
        }
    }
}
