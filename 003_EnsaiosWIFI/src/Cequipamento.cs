using System.Net.Sockets;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Um testador conectado: a conexão TCP e as informações na ordem de INFO_EQUIP (IP, ensaio,
    /// testador, modelo, ping).
    /// </summary>
    public class Cequipamento
    {
        public TcpClient client;
        public string[] equipamento = new string[5] { "", "", "", "", "" };
    }
}
