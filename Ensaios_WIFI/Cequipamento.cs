using System.Net.Sockets;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Um testador conectado: a conexão TCP, as informações na ordem de INFO_EQUIP (IP, ensaio,
    /// testador, modelo, ping) e o último pacote enviado a ele, que a função 12 pede de novo.
    /// </summary>
    public class Cequipamento
    {
        public TcpClient client;
        public string[] equipamento = new string[5] { "", "", "", "", "" };
        public byte[] ultimo_pacote_enviado;
        public int tamanho_ultimo_pacote_enviado;
    }
}
