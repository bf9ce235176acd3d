/*
 * Runs a TCP server for test devices on a wireless network, keeps one thread per connected device,
 * and turns the packets they send into list view rows, saved result files, CSV and SQL records and
 * optional PDF exports. conectar starts the listener and the accept loop in controle_servidor.
 * Each accepted connection becomes a Cequipamento in the locked equipamentos list and is handed to
 * HandleClient, which pings the device, reads and CRC-checks its packets and passes good ones to
 * pacote_recebido. Packets in both directions are 1, 1, a function code, an optional body, a
 * two-byte CRC written high byte first, then '\r' '\n'. The shared flag servidor_ativo keeps every
 * loop running, and all list view changes go through Invoke, so only the UI thread touches the
 * ListView and its map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Remoting.Channels;
using System.IO.Pipes;
using System.Data.SqlClient;

namespace Ensaios_WIFI
{
    class ControleTCP
    {
        private Form1 form;
        /// <summary>
        /// Runs controle_servidor, the accept loop; it is started by conectar.
        /// </summary>
        private Thread thread_servidor;
        private ListView listViewCliente;
        private TcpListener servidor;//servidor
        private int servidor_porta;

        /// <summary>
        /// Read by the accept loop and by every device thread as their loop condition; setting it
        /// to false ends each of them on its next pass.
        /// </summary>
        private bool servidor_ativo = false;
        
        // Tempo para considerar dispositvo desconectado, em ms
        public static int TEMPO_DESCONECTADO_MS = 32000;

        public IPAddress servidor_IP;

        /// <summary>
        /// In this class it is only read and emptied by StopServer, under its own lock.
        /// </summary>
        public List<TcpClient> clients;
        public List<string[]> lista_equipamento;    //Array de string para informações sobre o dispositivo conectado
        public List<Thread> thread_equipamento; //Thread dos dispositivos conectados
        /// <summary>
        /// Keyed by the device's string[] itself; arrays compare by reference, so lookups succeed
        /// only with the same array instance that adiciona_equipamento_listview stored.
        /// </summary>
        private Dictionary<string[], ListViewItem> equipamento_listview_map;
        /// <summary>
        /// Maps a device's identification (INFO_EQUIP.TESTADOR) to its connection; a later device
        /// with the same identification replaces the entry.
        /// </summary>
        private Dictionary<string, TcpClient> equipamento_tcp_map;
        /// <summary>
        /// Devices with an open connection; the accept thread adds to it, each device thread
        /// removes itself, and every access takes lock (equipamentos).
        /// </summary>
        public List<Cequipamento> equipamentos;

        /// <summary>
        /// Two values placed at the start of every result row; the CSV header names them Usuario
        /// and Matricula.
        /// </summary>
        public string[] dados_usuario;

        public ControleTCP(Form1 _form, ListView _listView)
        {
            form = _form;
            listViewCliente = _listView;
            clients = new List<TcpClient>();
            lista_equipamento = new List<string[]>();
            thread_equipamento = new List<Thread>();
            equipamento_listview_map = new Dictionary<string[], ListViewItem>();
            equipamento_tcp_map = new Dictionary<string, TcpClient>();
            equipamentos = new List<Cequipamento>();
            dados_usuario = new string[2] { "", "" };
        }

        public bool estado_servidor() { return servidor_ativo; }

        /// <summary>
        /// Only clears the flag: controle_servidor then stops the listener itself once its loop
        /// ends, and device threads leave their loops on their next pass.
        /// </summary>
        public void servidor_finaliza()
        {
            servidor_ativo = false;
        }

        /// <summary>
        /// Opens the listener on the given address and port. On failure the error is shown as
        /// ErroTP01 and no accept thread is started, so servidor_ativo stays false.
        /// </summary>
        public void conectar(IPAddress _ip, int _port)
        {
            servidor_IP = _ip;
            servidor_porta = _port;

            try
            {
                servidor = new TcpListener(servidor_IP, servidor_porta);
                servidor.Start();
                // Must be set before the thread starts, or controle_servidor would see false and
                // exit at once.
                servidor_ativo = true;
                form.mensagem_status("Servidor iniciado");
                form.debug("Servidor iniciado", 'd');

                //Inicia a thread de monitoramento dos pacotes TCP 
                thread_servidor = new Thread(controle_servidor);
                thread_servidor.Start();
            }
            catch (Exception e)
            {
                string erro = "ErroTP01: " + e.Message;
                form.mensagem_status(erro);
                form.debug(erro,'e');
            }
        }

        /// <summary>
        /// Accept loop. Pending is polled instead of blocking in AcceptTcpClient, so the loop
        /// rechecks servidor_ativo at least every 200 ms and can end without the listener being
        /// stopped from another thread.
        /// </summary>
        public void controle_servidor()
        {
            while (servidor_ativo)
            {
                try
                {
                    if (servidor.Pending())
                    {

                        Cequipamento equip = new Cequipamento();
                        // Does not block, because Pending just reported a waiting connection.
                        equip.client = servidor.AcceptTcpClient();
                        string ip = ((IPEndPoint)equip.client.Client.RemoteEndPoint).Address.ToString();
                        // Entries are removed from other threads, so reads and changes of this
                        // list take its lock.
                        lock (equipamentos)
                        {
                            // Fecha conexão anterior do mesmo IP, se existir
                            foreach (Cequipamento existente in equipamentos)
                            {
                                // Compares with the IP each device thread records when it starts,
                                // so only devices whose thread has already filled in INFO_EQUIP.IP
                                // can match.
                                if (existente.equipamento[INFO_EQUIP.IP] == ip)
                                {
                                    // Closing the old client makes its HandleClient loop end
                                    // (Connected turns false or a read throws), and that thread
                                    // then removes its own entry; only the first match is closed.
                                    existente.client.Close();
                                    break;
                                }
                            }
                            equipamentos.Add(equip);
                        }
                        // Cria a thread do dispositivo conectado no servidor
                        Thread th_equip = new Thread(HandleClient);
                        th_equip.Start(equip);
                        string msg_log = "Cliente conectado: " + ip;
                        form.mensagem_status(msg_log);
                        form.debug(msg_log, 'd');
                    }
                    else
                    {
                        // Nothing waiting: pause 200 ms so the loop does not spin.
                        Thread.Sleep(200);
                    }
                }
                catch (Exception e)
                {
                    string erro = "ErroTP02: conectar cliente: " + e.Message;
                    form.mensagem_status(erro);
                    form.debug(erro, 'e');
                }
            }
            // Reached once servidor_ativo is false; the listener is stopped here so no new
            // connections queue up.
            servidor_ativo = false;
            servidor.Stop();
        }

        // Monta CRC de pacote para equipamento Duplex XR
        public ushort CalculaCRC(byte[] pkt, int num_bytes)
        {
            // Bitwise CRC-16: start at 0xFFFF, XOR in each byte, then for each of its 8 bits shift
            // right and XOR 0xA001 when the bit shifted out was 1. Example for byte 0x01: 0xFFFF ^
            // 0x01 = 0xFFFE; bit 0 is 0 so it becomes 0x7FFF; bit 0 is now 1, so 0x3FFF ^ 0xA001 =
            // 0x9FFE, and so on for six more bits.
            const ushort genpoly = 0xa001;
            ushort crc = 0xffff;

            // Only the first num_bytes bytes are covered, so callers can hand in a larger buffer.
            for (int i = 0; i < num_bytes; ++i)
            {
                crc ^= pkt[i];
                for (int bit = 0; bit <= 7; ++bit)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (ushort)(crc >> 1);
                        crc = (ushort)(crc ^ genpoly);
                    }
                    else
                    {
                        crc = (ushort)(crc >> 1);
                    }
                }
            }


            return (crc);
        }

        // Verifica com o pacote recebido está íntegro
        public bool ValidaCRC(byte[] pkt, ref int num_bytes)
        {
            // The last four bytes are CRC high, CRC low, '\r' and '\n'. For a 7-byte packet, the
            // CRC covers bytes 0 to 2 and is read from bytes 3 and 4.
            int indice_crc = num_bytes - 4;     //Cálculo do CRC é feito com a soma do tamanho dos bytes menos número de bytes que não são válidos
                                                //Soma da quantidade de bytes iniciais e finais do pacote Duplex XR
                                                // '1', '1', '3', 'L', 'H', 'C', 'R', 'C'
            ushort crc_calculado = CalculaCRC(pkt, indice_crc);
            byte crc1_recebido = pkt[indice_crc];
            byte crc2_recebido = pkt[indice_crc + 1];
            // The high byte is expected first, matching how monta_pacote and
            // monta_pacote_configuracao write it.
            byte crc1_calculado = (byte)(crc_calculado >> 8);
            byte crc2_calculado = (byte)(crc_calculado & 0xFF);
            if (crc1_recebido == crc1_calculado && crc2_recebido == crc2_calculado)
            {
                // On success the CRC bytes are overwritten with '\r' '\n' and num_bytes shrinks by
                // 2 (7 becomes 5), so the caller sees the packet without its CRC;
                // pacote_recebido's offsets rely on this shortened length.
                pkt[indice_crc] = (byte)'\r';
                pkt[indice_crc + 1] = (byte)'\n';
                num_bytes = num_bytes - 2;
                return true;
            }
            else return false;
        }

        // Tratar resposta do dispositivo conectado
        private void HandleClient(object obj)
        {
            // Per-device thread: it registers a list view row, then loops every 50 ms, pinging the
            // device, accumulating received bytes until a packet ends in '\n', and requesting
            // identification while the device stays silent. It leaves the loop when the server
            // stops, the socket disconnects, two pings in a row fail, or an exception is thrown.
            // Cleanup then removes the row, closes the socket and drops the device from
            // equipamentos.
            Cequipamento equip = (Cequipamento)obj;
            Stopwatch timer_ping = new Stopwatch();     //timer para monitoramento do ping do dispositivo
            Stopwatch timer_conectado_cliente = new Stopwatch();     //timer para monitoramento se o cliente está enviando pacote
            bool continuar = true;   //false finaliza a thread que verifica a conexão do equipamento
            Ping pingSender = new Ping();   
            // Counts consecutive failed pings; a success resets it to 0, and a second failure in a
            // row ends the loop.
            int ping_timeout = 0;
            string str_debug;
            // A packet must fit in 1024 bytes; a longer one without '\n' is thrown away when the
            // buffer fills.
            byte[] buffer = new byte[1024];       
            int nBytes = 0;
            // Bytes of the current packet collected so far across reads; reset to 0 after each
            // complete packet.
            int contBuffer = 0;
            // Set here rather than in the accept thread, so the duplicate-IP check in
            // controle_servidor only sees it after this thread has run.
            equip.equipamento[INFO_EQUIP.IP] = ((IPEndPoint)equip.client.Client.RemoteEndPoint).Address.ToString();   //endereço IP do equipamento
            // Must run before any atualiza_* call: they find the row through this same array
            // instance.
            adiciona_equipamento_listview(equip.equipamento);    //Cria linha no listview de ...
            timer_conectado_cliente.Start();
            NetworkStream netStream = equip.client.GetStream(); //Stream para leitura dos pacotes recebidos

            try
            {
                timer_ping.Start(); //Inicia timer do ping

                while (servidor_ativo & continuar && equip.client.Connected)    //Se o servidor está ativo, o cliente conectado e flag continuar é true, executa o repete
                {                               //o teste do ping é executado a cada X segundos
                    // Ping runs at most once per Program.TEMPO_PING ms, measured from the previous
                    // ping.
                    if(timer_ping.ElapsedMilliseconds > Program.TEMPO_PING)
                    {
                        PingReply reply = pingSender.Send(equip.equipamento[INFO_EQUIP.IP]);    //Monta solicitação para dispositivo conectado
                        if (reply.Status == IPStatus.Success)   //Verifica se recebeu resposta da solicitação
                        {
                            ping_timeout = 0;
                            equip.equipamento[INFO_EQUIP.PING] = reply.RoundtripTime.ToString();  //Coloca o tempo do ping no array de string do equipamento
                            atualiza_Ping(equip.equipamento);   //Atualiza a tabela do form com o ping
                        }
                        else //Se não recebeu resposta, adiciona mensagem de erro
                        {
                            str_debug = String.Format("WarTP01: ping - {0} - {1} - {2}", equip.equipamento[INFO_EQUIP.IP], equip.equipamento[INFO_EQUIP.TESTADOR], reply.Status);
                            form.mensagem_status(str_debug);
                            form.debug(str_debug, 'w');
                            // First failure: ping_timeout goes 0 to 1. Second consecutive failure:
                            // the loop ends.
                            if (ping_timeout == 1) continuar = false;
                            else ping_timeout++;
                        }
                        timer_ping.Restart(); //Reinicia o timer do ping para a próxima consulta (intervalo Program.TEMPO_PING)

                    }
                    // Checked before reading so Read never blocks and the loop can keep pinging
                    // and polling the flags.
                    if (netStream.DataAvailable)    //Verifica se tem algum dado disponível para ler no dispositivo
                    {
                        //////////////////////////////
                        // Equipamento se comunicando ou enviando informações
                        //////////////////////////////
                        timer_conectado_cliente.Restart();

                        // Lê os bytes do pacote TCP recebido
                        nBytes = netStream.Read(buffer, contBuffer, buffer.Length - contBuffer);
                        // Reads continue at contBuffer, so a packet arriving in pieces is stitched
                        // together in buffer until a piece ends with '\n'.
                        contBuffer += nBytes;   //Se o pacote chegar em partes, acumula em contBuffer

                        // Se carateres recebido chega no final do pacote, entra na condição para tratar o pacote recebido
                        if (buffer[contBuffer - 1] == '\n')
                        {

                            // A valid CRC shortens contBuffer by 2 (see ValidaCRC); packets whose
                            // first two bytes are not 1, 1 are dropped without reply.
                            if (ValidaCRC(buffer, ref contBuffer))  //Verifica se conseguiu validar o CRC do pacote
                            {
                                if (buffer[0] == 1 && buffer[1] == 1) pacote_recebido(equip, netStream, buffer, contBuffer, equip.equipamento);    //Chama função para tratar o pacote recebido
                            }//Se recebeu o pacote sem verificar crc, retorna erro
                            else
                            {
                                // Function 12 in the reply asks the device to resend its last
                                // packet. The same code received from the device triggers a resend
                                // of the last packet sent to that device.
                                byte[] pkt = monta_pacote(PACOTE.REENVIAR); //Monta pacote NOT OK
                                // The REENVIAR request is also stored as the last packet sent, so
                                // if the device answers with its own REENVIAR, this request is
                                // what gets resent.
                                netStream.Write(pkt, 0, pkt.Length); //envia pacote para o dispositivo
                                equip.ultimo_pacote_enviado = pkt;
                                equip.tamanho_ultimo_pacote_enviado = pkt.Length;
                            }
                            // Both good and bad packets clear the buffer, so the next read starts
                            // a new packet at index 0.
                            contBuffer = 0; // Finaliza recebimento dos dados 
                        }
                        else if (contBuffer == buffer.Length) contBuffer = 0;  // Buffer cheio sem fim de pacote: descarta
                    }
                    else //Se chegou aqui, não recebeu nenhum dado do dispositivo
                    {
                        //////////////////////////////
                        // Equipamento não envio pacote, verificar se está vazio a info de equipamento e identificação
                        // Se vazio solicita informações do equipamento
                        //////////////////////////////
                        if (String.IsNullOrEmpty(equip.equipamento[INFO_EQUIP.TESTADOR])) //igual a "" ou null
                        {
                            // While the device has not identified itself (equipamento[INFO_EQUIP.TESTADOR] empty),
                            // it is asked for information every 3 s of silence.
                            if (timer_conectado_cliente.ElapsedMilliseconds > 3000) //3s
                            {
                                // Same request pacote_recebido sends when a heartbeat arrives from
                                // a device that has not yet identified itself.
                                byte[] pkt = monta_pacote(PACOTE.INFO_EQUIP); //solicitação de informação do equipamento
                                netStream.Write(pkt, 0, pkt.Length); //envia solicitação para o equipamento
                                equip.ultimo_pacote_enviado = pkt;
                                equip.tamanho_ultimo_pacote_enviado = pkt.Length;

                                str_debug = "IP " + equip.equipamento[INFO_EQUIP.IP] + ": Aguardando informações do cliente";
                                form.mensagem_status(str_debug);
                                form.debug(str_debug, 'd');
                                timer_conectado_cliente.Restart();
                            }
                        }
                        else timer_conectado_cliente.Stop();
                    }
                    // Sets the loop period, and with it the granularity of the ping and 3 s
                    // timers.
                    Thread.Sleep(50);
                }
                timer_ping.Stop();
            }
            //Adiciona mensagem de erro
            catch (Exception e)
            {
                // The first ten buffer bytes are logged to show the packet being handled when the
                // error happened.
                str_debug = String.Format("ErroTP03: thread conexao - {0} - {1} {2} {3} {4} {5} {6} {7} {8} {9} {10} - ", e.Message, buffer[0], buffer[1],
                    buffer[2], buffer[3], buffer[4], buffer[5], buffer[6], buffer[7], buffer[8], buffer[9]);
                str_debug += Environment.NewLine;
                str_debug += equip.equipamento[INFO_EQUIP.IP] + " - " + e.Message;
                form.mensagem_status(str_debug);
                form.debug(str_debug, 'e');
            }
            // Cleanup runs after a normal exit and after an exception alike; the row is removed
            // before the socket is closed and the entry is dropped from equipamentos.
            remove_equipamento_listview(equip.equipamento);

            equip.client.Close();
            pingSender.Dispose();
            // Taken because the accept thread and envia_configuracao_equipamento_ensaiar walk this
            // list from other threads.
            lock (equipamentos)
            {
                equipamentos.Remove(equip);
            }
            str_debug = equip.equipamento[INFO_EQUIP.IP] + ": cliente fechado";
            form.mensagem_status(str_debug);
            form.debug(str_debug, 'd');
        }

        // Função para montagem do pacote, apenas adição do CRC e '\r' '\n' no final
        private byte[] monta_pacote(byte val_pkt)
        {
            // Bodiless 7-byte packet: 1, 1, function, CRC high, CRC low, '\r' (13), '\n' (10).
            byte[] pkt = new byte[7] { 1, 1, val_pkt, 0, 0, 13, 10 };
            // The CRC covers only the first three bytes, as ValidaCRC expects for a 7-byte packet
            // (7 - 4 = 3).
            ushort crc_val = CalculaCRC(pkt, 3);
            pkt[3] = (byte)(crc_val >> 8);
            pkt[4] = (byte)(crc_val & 0xFF);

            return pkt;
        }

        // Tratar pacotes recebidos
        private void pacote_recebido(Cequipamento dispositivo, NetworkStream stream, byte[] buffer, int tam, string[] equip)
        {
            // Dispatches on the function byte buffer[2]. Most cases answer with a short packet
            // written straight to the device's stream and record it as
            // dispositivo.ultimo_pacote_enviado so a REENVIAR request can repeat it. tam is the
            // length after ValidaCRC removed the two CRC bytes, and equip is the same array as
            // dispositivo.equipamento.
            string msg_log;
            string[] str_pkt = null;
            byte[] pkt;

            switch (buffer[2])  //Verifica a função do pacote
            {
                case PACOTE.HEARTBEAT: //Função de heartbeat
                    // A heartbeat from a device without identification is answered with an
                    // information request instead of a heartbeat, so identification keeps being
                    // asked for.
                    if (String.IsNullOrEmpty(equip[INFO_EQUIP.TESTADOR])) //igual a "" ou null
                    {
                        pkt = monta_pacote(PACOTE.INFO_EQUIP); //solicitação de informação do equipamento
                        stream.Write(pkt, 0, pkt.Length); //envia solicitação para o equipamento
                        dispositivo.ultimo_pacote_enviado = pkt;
                        dispositivo.tamanho_ultimo_pacote_enviado = pkt.Length;
                        msg_log = "IP " + equip[INFO_EQUIP.IP] + ": Aguardando informações do cliente";
                        form.mensagem_status(msg_log);
                        form.debug(msg_log,'d');
                    }
                    else //Resposta do equipamento
                    {
                        pkt = monta_pacote(PACOTE.HEARTBEAT);
                        stream.Write(pkt, 0, pkt.Length); //envia heartbeat para o equipamento
                        dispositivo.ultimo_pacote_enviado = pkt;
                        dispositivo.tamanho_ultimo_pacote_enviado = pkt.Length;
                        msg_log = equip[INFO_EQUIP.TESTADOR] + ": Ativo - Heartbeat";
                        form.mensagem_status(msg_log);
                        form.debug(msg_log,'d');
                    }
                    break;
                case PACOTE.INFO_EQUIP: //Informações do cliente
                    // buffer[3] carries the model code; any value not listed becomes
                    // "Desconhecido".
                    if (buffer[3] == CODIGO_TESTADOR.HG371) equip[INFO_EQUIP.MODELO] = "HG371"; //Tipo do equipamento
                    else if (buffer[3] == CODIGO_TESTADOR.HGF148) equip[INFO_EQUIP.MODELO] = "HGF148";
                    else if (buffer[3] == CODIGO_TESTADOR.HG371TF371) equip[INFO_EQUIP.MODELO] = "HG371TF371";
                    else equip[INFO_EQUIP.MODELO] = "Desconhecido";
                    // The text runs from byte 5 up to the byte before the old CRC position.
                    // Example: a 20-byte packet gives tam 18 and 11 characters (bytes 5 to 15).
                    // Fields are split on ';', and the first is the device identification.
                    str_pkt = (Encoding.ASCII.GetString(buffer, 5, tam - 7)).Split(';');    //Identificação e status do equipamento
                    equip[INFO_EQUIP.TESTADOR] = str_pkt[0];  //Identificação do equipamento
                    // After this, envia_configuracao_equipamento_ensaiar can reach the device by
                    // this identification.
                    mapeia_equipamento_TCPClient(equip, dispositivo.client); //Mapeia equipamento através da identificação para utilizar no envio de dados para o equipamento
                    // A heartbeat is the acknowledgement of the information packet.
                    pkt = monta_pacote(PACOTE.HEARTBEAT);  //Resposta para o dispositivo
                    stream.Write(pkt, 0, pkt.Length);
                    dispositivo.ultimo_pacote_enviado = pkt;
                    dispositivo.tamanho_ultimo_pacote_enviado = pkt.Length;
                    atualiza_equipamento_listview(equip); //Atualiza a tabela do form com o Equipamento
                    msg_log = equip[INFO_EQUIP.IP] + ": " + equip[INFO_EQUIP.TESTADOR] + " - Informações carregadas";
                    form.mensagem_status(msg_log);
                    form.debug(msg_log,'d');
                    break;
                case PACOTE.RESULTADO_ENSAIO: //Resultados do ensaio
                    {
                        // Set only when a configuration file is looked up; that same file is
                        // deleted after the result is saved.
                        string nome_encontrado = "";
                        Resultado_Final resultado = new Resultado_Final();
                        resultado.extrair_resultado(buffer);
                        // An unrecognised result gets no acknowledgement and nothing else in this
                        // case runs.
                        if (resultado.resultado != null)
                        {
                            pkt = monta_pacote(PACOTE.RESULTADO_ENSAIO); //Resposta para o dispositivo
                            stream.Write(pkt, 0, pkt.Length);
                            dispositivo.ultimo_pacote_enviado = pkt;
                            dispositivo.tamanho_ultimo_pacote_enviado = pkt.Length;
                        }
                        else { form.debug("Resultado de ensaio não reconhecido", 'd'); break; }
                        equip[INFO_EQUIP.ENSAIO] = resultado.busca_valor_por_marcador_resultado(Marcador_Resultado_HGF.RESULTADO_FINAL);
                        atualiza_equipamento_listview(equip);
                        string descricao = resultado.busca_valor_por_marcador_resultado(Marcador_Resultado_HGF.DESCRICAO);
                        if (!String.IsNullOrEmpty(descricao))
                        {
                            // Only a description starting with "GER_" and holding no directory or
                            // drive part is used as a configuration file name in the temporary
                            // directory.
                            if (descricao.StartsWith("GER_") && nome_arquivo(descricao) == descricao)
                            {
                                nome_encontrado = Program.diretorio_config_ensaio_temporario + "\\" + descricao + ".json";
                                resultado.configuracao = Utils.Ler_ConfigEnsaio_Json(nome_encontrado);
                                if (resultado.configuracao != null) form.debug("Encontrou configuração JSON: " + descricao, 'd');
                                else form.debug("Configuração não encontrada: " + nome_encontrado, 'd');
                            }
                            else
                            {
                                form.debug("Ensaio equipamento: " + descricao, 'd');
                                resultado.configuracao = null;
                            }
                        }
                        else
                        {
                            resultado.configuracao = null;
                            form.debug("Descrição vazia", 'd');
                        }
                        string str_local_file = "";
                        string identificacao = "";
                        string nome_arq = "";
                        string arquivo_pdf = "";
                        string formato_arq_saida = "";
                        string diretorio_saida_PDF = "";
                        // With a configuration, the name, output format and PDF directory come
                        // from it; without one, the name comes from the description.
                        if (resultado.configuracao != null)
                        {
                            identificacao = resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO);
                            formato_arq_saida = resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.OPCAO_GRAVACAO);
                            diretorio_saida_PDF = resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.DIRETORIO_RESULTADOS);
                        }
                        else identificacao = resultado.busca_valor_por_marcador_resultado(Marcador_Resultado_HGF.DESCRICAO);
                        // Only the last path component is kept, so an identification cannot place the
                        // result file outside the results directory.
                        identificacao = nome_arquivo(identificacao);
                        nome_arq = identificacao;
                        str_local_file = Program.diretorio_resultados_de_ensaios + "\\" + nome_arq + ".json";
                        // Picks the first free name: "x.json", then "x(1).json" up to
                        // "x(9999).json"; if all of them exist, the name stays at "x(9999)".
                        for (int i = 1; i < 10000 && System.IO.File.Exists(str_local_file); i++)
                        {
                            nome_arq = identificacao + "(" + i.ToString() + ")";
                            str_local_file = Program.diretorio_resultados_de_ensaios + "\\" + nome_arq + ".json";
                        }
                        // The saved JSON is also the input file handed to the PDF exporter below.
                        Utils.Salva_Resultado_Final_Json(resultado, str_local_file); // Salvar local do resultado do ensaio

                        // Only true after the "GER_" branch loaded the file, so nome_encontrado
                        // holds that file's path.
                        if (resultado.configuracao != null) System.IO.File.Delete(nome_encontrado);
                        
                        form.addResultadoGridview(resultado); //Adiciona resultado no DataGridView do form
                        // The same row goes to the CSV file and to SQL, in the column order set by
                        // monta_linha_resultado.
                        str_pkt = monta_linha_resultado(resultado, equip);
                        salva_CSV(str_pkt);
                        envia_SQL(str_pkt);
                        // The default-location menu option applies only to results without a
                        // configuration; it forces PDF output to Program.diretorio_resultados_PDF.
                        if (form.resultadosLocalPadraoToolStripMenuItem.Checked &&
                            resultado.configuracao == null)
                        {
                            formato_arq_saida = "2";    // PDF
                            diretorio_saida_PDF = Program.diretorio_resultados_PDF;
                        }
                        // The breaks here and below also skip the continuous-test step, so
                        // form.teste_continuo runs only when no export step stopped early.
                        if (String.IsNullOrEmpty(formato_arq_saida)) { form.debug("Exportar resultado não configurado", 'd'); break; }

                        if (formato_arq_saida == "2")
                        {
                            if (String.IsNullOrEmpty(diretorio_saida_PDF)) { form.debug("PDF: diretório não informado", 'd'); break; }
                            arquivo_pdf = diretorio_saida_PDF + "\\" + nome_arq + ".pdf";
                            // The exporter gets a single quoted argument: "PDF;<json path>;<pdf
                            // path>".
                            string comando = "\"PDF;" + str_local_file + ";" + arquivo_pdf + "\"";
                            // Relative path, resolved by Path.GetFullPath against the process's
                            // current directory.
                            string caminhoExecutavel = "..\\ExportarResultados\\ExportarResultados.exe";
                            salvar_pdf(nome_arq, comando, caminhoExecutavel);
                        }

                        if (Program.TESTE_CONTINUO)
                        {
                            form.debug("Teste contínuo", 'd');
                            form.teste_continuo();
                        }
                    }

                    break;
                case PACOTE.EQUIP_ENSAIANDO: //Equipamento está enviando etapa e medição
                    pkt = monta_pacote(PACOTE.HEARTBEAT); //Resposta para o dispositivo
                    stream.Write(pkt, 0, pkt.Length);
                    dispositivo.ultimo_pacote_enviado = pkt;
                    dispositivo.tamanho_ultimo_pacote_enviado = pkt.Length;
                    msg_log = equip[INFO_EQUIP.TESTADOR] + ": Ensaiando";
                    form.mensagem_status(msg_log);
                    form.debug(msg_log,'d');
                    break;
                // Codes 5 and 6 are accepted without any reply.
                case 5: //Etapa + Medição + Resultado OK
                    break;
                case 6: //TESTE CONCLUIDO
                    break;
                case PACOTE.CONFIG_MODO_INCORRETO: //MODO HARDWARE ATIVO
                    msg_log = "Equipamento não está no modo GERENCIADOR\r\n\r\nModificar configuração WIFI diretamente no equipamento";
                    // BeginInvoke shows the box on the UI thread without making this device thread
                    // wait for the user.
                    form.BeginInvoke(new Action(() =>
                    { MessageBox.Show(form, msg_log, "Aviso", MessageBoxButtons.OK, MessageBoxIcon.Information); }));
                    break;
                case PACOTE.CONFIG_ERRO_TF: //Teste falhou, modulo TF desconectado
                    msg_log = equip[INFO_EQUIP.TESTADOR] + ": modulo TF desconectado";
                    form.mensagem_status(msg_log);
                    form.debug(msg_log,'w');
                    break;
                case PACOTE.CONFIG_PINO_BLOQUEIO: //Bloqueio ativo
                    msg_log = equip[INFO_EQUIP.TESTADOR] + ": bloqueio ativado";
                    form.mensagem_status(msg_log);
                    form.debug(msg_log, 'w');
                    break;
                case PACOTE.OCUPADO: //Ocupado (ensaiando)
                    msg_log = equip[INFO_EQUIP.TESTADOR] + ": ocupado (ensaiando)";
                    form.mensagem_status(msg_log);
                    form.debug(msg_log, 'w');
                    break;
                case PACOTE.AGUARDANDO_OPERADOR: //Aguardando operador validar o modo de funcionamento
                    msg_log = equip[INFO_EQUIP.TESTADOR] + ": aguardando operador validar o modo de funcionamento.";
                    form.mensagem_status(msg_log);
                    form.debug(msg_log, 'w');
                    break;
                case PACOTE.REENVIAR: //Equipamento solicitou reenvio do ultimo pacote
                    // The logged value is the function byte of the last packet sent, or empty if
                    // none was sent yet.
                    msg_log = String.Format("{0}: Equip solicitou reenvio pacote: {1}", equip[INFO_EQUIP.TESTADOR], dispositivo.ultimo_pacote_enviado?[2]);
                    form.mensagem_status(msg_log);
                    form.debug(msg_log, 'w');
                    // This resends the last packet sent to this device; before any, nothing.
                    if (dispositivo.ultimo_pacote_enviado != null) stream.Write(dispositivo.ultimo_pacote_enviado, 0, dispositivo.tamanho_ultimo_pacote_enviado);
                    break;
                default:
                    // Unknown function: the first five bytes are logged and no reply is sent.
                    msg_log = String.Format("{0}: falha - {1} {2} {3} {4} {5}", equip[INFO_EQUIP.TESTADOR], buffer[0], buffer[1], buffer[2], buffer[3], buffer[4]);
                    form.mensagem_status(msg_log);
                    form.debug(msg_log,'w');
                    break;
            }
        }

        // Mantém apenas o nome do arquivo, sem partes de diretório ou unidade
        private static string nome_arquivo(string nome)
        {
            // Strips everything up to the last '\' or '/' or volume separator. Examples:
            // "C:\dir\peca" gives "peca", "a/b" gives "b", a name with none of them is returned as
            // is, and null stays null.
            if (nome == null) return nome;
            int pos = nome.LastIndexOfAny(new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.VolumeSeparatorChar });
            return pos >= 0 ? nome.Substring(pos + 1) : nome;
        }

        /// <summary>
        /// Starts the exporter and hands its named pipe to a background listener; the pipe name is
        /// the executable's base name plus nome_auxiliar, for example "ExportarResultados" +
        /// "peca(2)".
        /// </summary>
        private void salvar_pdf(string nome_auxiliar, string comando, string caminhoExecutavel)
        {
            string nomeSemExtensao = Path.GetFileNameWithoutExtension(caminhoExecutavel);
            string mensagem = nomeSemExtensao + nome_auxiliar;

            // Created before the process starts so the pipe exists when the exporter connects;
            // inbound, one instance, byte mode.
            NamedPipeServerStream pipeServer = new NamedPipeServerStream(mensagem,
                                                                         PipeDirection.In,
                                                                         1,
                                                                         PipeTransmissionMode.Byte);
            try
            {
                Process.Start(Path.GetFullPath(caminhoExecutavel), comando);
            }
            catch (Exception e)
            {
                // If the process cannot start, the pipe is disposed here because no listener
                // thread will own it.
                pipeServer.Dispose();
                form.debug("Erro ao abrir programa: " + mensagem + " - " + e.Message, 'e');
                return;
            }
            form.debug("Abrindo programa: " + mensagem, 'd');
            Thread thread = new Thread(() => EscutarMensagem(pipeServer, mensagem));
            // Background thread, so a pipe still waiting for a connection does not keep the
            // application alive.
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Every ListView change is marshalled to the UI thread with Invoke, which blocks the
        /// calling device thread until the change is done.
        /// </summary>
        private void adiciona_equipamento_listview(string[] equipamento)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new Action(() => adiciona_equipamento_listview(equipamento)));
            }
            else
            {
                // One empty cell per field of the array, so INFO_EQUIP indexes line up with
                // subitem indexes.
                ListViewItem item = new ListViewItem(new string[equipamento.Length]);
                // Needed so the ENSAIO cell can take its own colour in
                // atualiza_equipamento_listview.
                item.UseItemStyleForSubItems = false;
                item.SubItems[INFO_EQUIP.IP].Text = equipamento[INFO_EQUIP.IP];
                listViewCliente.Items.Add(item);
                equipamento_listview_map[equipamento] = item;
            }
        }

        private void mapeia_equipamento_TCPClient(string[] equipamento, TcpClient tcp)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new Action(() => mapeia_equipamento_TCPClient(equipamento, tcp)));
            }
            else
            {
                // Runs on the UI thread like the list view helpers, so writes to this map come
                // from that thread only.
                equipamento_tcp_map[equipamento[INFO_EQUIP.TESTADOR]] = tcp;
            }
        }

        private void remove_equipamento_listview(string[] equipamento)
        {
            // Nothing is removed once form.programa_ativo is false.
            if (form.programa_ativo)
            {
                if (form.InvokeRequired)
                {
                    form.Invoke(new Action(() => remove_equipamento_listview(equipamento)));
                }
                else
                {
                    ListViewItem item;
                    if (equipamento_listview_map.TryGetValue(equipamento, out item))
                    {
                        listViewCliente.Items.Remove(item);
                        equipamento_listview_map.Remove(equipamento);
                    }
                }
            }
        }

        /// <summary>
        /// Copies every field of the array into the device's row; a device without a row is
        /// ignored.
        /// </summary>
        private void atualiza_equipamento_listview(string[] equipamento)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new Action(() => atualiza_equipamento_listview(equipamento)));
            }
            else
            {
                ListViewItem item;
                if (equipamento_listview_map.TryGetValue(equipamento, out item))
                {
                    for (int i = 0; i < equipamento.Length; i++)
                    {
                        item.SubItems[i].Text = equipamento[i];
                    }

                    // APROVADO turns the cell green and REPROVADO red; any other value keeps the
                    // colour it already had.
                    if (equipamento[INFO_EQUIP.ENSAIO] == "APROVADO") item.SubItems[INFO_EQUIP.ENSAIO].ForeColor = Color.Green;
                    else if (equipamento[INFO_EQUIP.ENSAIO] == "REPROVADO") item.SubItems[INFO_EQUIP.ENSAIO].ForeColor = Color.Red;
                }
            }
        }

        /// <summary>
        /// Updates only the ping cell, as often as HandleClient pings.
        /// </summary>
        private void atualiza_Ping(string[] equipamento)
        {
            if (form.InvokeRequired)
            {
                form.Invoke(new Action(() => atualiza_Ping(equipamento)));
            }
            else
            {
                ListViewItem item;
                if (equipamento_listview_map.TryGetValue(equipamento, out item))
                {
                    item.SubItems[INFO_EQUIP.PING].Text = equipamento[INFO_EQUIP.PING];
                }
            }
        }

        // Stop the server and close all client connections
        public void StopServer()
        {
            // Stops the listener at once instead of waiting for the accept loop to notice the
            // flag; the device threads see the flag on their next pass.
            if (servidor_ativo)
            {
                servidor_ativo = false;
                servidor.Stop();

                string str_log;
                // Close all active client connections
                lock (clients)
                {
                    foreach (TcpClient client in clients)
                    {
                        IPEndPoint ep = (IPEndPoint)client.Client.RemoteEndPoint;
                        str_log = String.Format("{0}: cliente fechado", ep.Address);
                        form.mensagem_status(str_log);
                        form.debug(str_log, 'd');
                        client.Close();
                    }
                    clients.Clear();
                    str_log = "Todas as conexões de clientes foram fechadas";
                    form.mensagem_status(str_log);
                    form.debug(str_log, 'd');
                }
                str_log = "Servidor finalizado";
                form.mensagem_status(str_log);
                form.debug(str_log, 'd');
            }
        }

        /// <summary>
        /// Each result opens its own Cresultado_SQL; the connection mode comes from
        /// form.arquivo_Configuracao.SQL_Ativo_Modo.
        /// </summary>
        private void envia_SQL(string[] str_pkt)
        {
            bool conectado = false;
            Cresultado_SQL resultado = new Cresultado_SQL(form);

            if (form.arquivo_Configuracao.SQL_Ativo_Modo=="SQL_USER_WIN")
                conectado = resultado.conectar_usuario_windows();
            else if (form.arquivo_Configuracao.SQL_Ativo_Modo == "SQL_USER_SQL")
                conectado = resultado.conectar_usuario_SQL();
            else if (form.arquivo_Configuracao.SQL_Ativo_Modo == "SQL_STR")
                conectado = resultado.string_de_conexao();
            else conectado = false;

            // With an unknown mode or a failed connection, the row is not sent and nothing is
            // logged here.
            if (conectado)
            {
                try
                {
                    SqlCommand myCommand = resultado.monta_comando_sql(str_pkt);
                    resultado.envia_comando(myCommand);
                }
                catch (Exception e)
                {
                    string str = "ErroTP04: banco SQL " + form.arquivo_Configuracao.SQL_Ativo_Modo + " - " + e.Message;
                    form.mensagem_status(str);
                    form.debug(str, 'e');
                }
            }
        }

        // Uma linha na ordem das colunas do CSV (Cresultado_CSV) e do INSERT (Cresultado_SQL);
        // vazio onde o ensaio tem menos de cinco testes HP ou GB.
        private string[] monta_linha_resultado(Resultado_Final resultado, string[] equip)
        {
            // A null list of HP or GB results is treated as empty, so the loops below just fill
            // blanks.
            HGF_Resultado_HP[] hp = resultado.hgf_hp_busca_resultados() ?? new HGF_Resultado_HP[0];
            HGF_Resultado_GB[] gb = resultado.hgf_gb_busca_resultados() ?? new HGF_Resultado_GB[0];
            // Row layout (44 values, matching the CSV header): user, registration, device, 5
            // general values, GB1–5 and HP1–5 results, 6 TF values, then current and resistance
            // for GB1–5 and voltage and current for HP1–5.
            List<string> linha = new List<string> { dados_usuario[0], dados_usuario[1], equip[INFO_EQUIP.TESTADOR] };
            foreach (byte marcador in new byte[] { Marcador_Resultado_HGF.DATA, Marcador_Resultado_HGF.DESCRICAO, Marcador_Resultado_HGF.ID, Marcador_Resultado_HGF.RESULTADO_FINAL, Marcador_Resultado_HGF.TF_RESULTADO })
                linha.Add(resultado.busca_valor_por_marcador_resultado(marcador));
            // Exactly five slots per group: results beyond the fifth are left out and missing ones
            // become "".
            for (int k = 0; k < 5; k++) linha.Add(k < gb.Length ? gb[k].resultado : "");
            for (int k = 0; k < 5; k++) linha.Add(k < hp.Length ? hp[k].resultado : "");
            foreach (byte marcador in new byte[] { Marcador_Resultado_HGF.TF_HABILITADO, Marcador_Resultado_HGF.TF_RESULTADO_V, Marcador_Resultado_HGF.TF_RESULTADO_I, Marcador_Resultado_HGF.TF_RESULTADO_PAP, Marcador_Resultado_HGF.TF_RESULTADO_PAT, Marcador_Resultado_HGF.TF_RESULTADO_FP })
                linha.Add(resultado.busca_valor_por_marcador_resultado(marcador));
            for (int k = 0; k < 5; k++) { linha.Add(k < gb.Length ? gb[k].i : ""); linha.Add(k < gb.Length ? gb[k].r : ""); }
            for (int k = 0; k < 5; k++) { linha.Add(k < hp.Length ? hp[k].v : ""); linha.Add(k < hp.Length ? hp[k].i : ""); }
            // Null values become "" so the CSV line and the SQL command never get null.
            return linha.ConvertAll(valor => valor ?? "").ToArray();
        }

        private void salva_CSV(string[] str_pkt)
        {
            // CSV writing is on only when CSV_Ativo is exactly "S".
            if (form.arquivo_Configuracao.CSV_Ativo == "S")
            {
                Cresultado_CSV resultado = new Cresultado_CSV(form);
                resultado.grava_resultado(str_pkt);
            }
        }
        /// <summary>
        /// Sends a CONFIG_EXECUTAR packet to the connected device whose identification equals
        /// codigo_equipamento. Returns false when no such device is in equipamentos; the search
        /// takes the list lock but the write does not.
        /// </summary>
        public bool envia_configuracao_equipamento_ensaiar(List<Cmarcador_e_valor> configuracao, string codigo_equipamento)
        {
            Cequipamento equipamento = null;
            lock (equipamentos)
            {
                foreach (var e in equipamentos)
                {
                    if (e.equipamento[INFO_EQUIP.TESTADOR] == codigo_equipamento)
                    {
                        equipamento = e;
                        break;
                    }
                }
            }
            if (equipamento == null) return false;
            NetworkStream netStream = equipamento.client.GetStream(); //Stream para envio dos pacotes
            int tamanho_pacote = 0;
            // The array is 512 bytes long; only the first tamanho_pacote bytes are the packet.
            byte[] pkt = monta_pacote_configuracao(configuracao, PACOTE.CONFIG_EXECUTAR, out tamanho_pacote);
            netStream.Write(pkt, 0, tamanho_pacote); //envia configuração para o equipamento
            equipamento.ultimo_pacote_enviado = pkt;
            // Stored so that a REENVIAR from the device repeats this configuration.
            equipamento.tamanho_ultimo_pacote_enviado = tamanho_pacote;
            return true;
        }

        /// <summary>
        /// Layout: 1, 1, function, then marker byte, UTF-8 value and ';' for each parameter, then
        /// CRC high, CRC low, '\r', '\n'. Example with one marker M and value "AB":
        /// 1,1,f,M,'A','B',';' is 7 bytes, plus four gives tam = 11.
        /// </summary>
        private byte[] monta_pacote_configuracao(List<Cmarcador_e_valor> parametros_config, byte funcao, out int  tam)
        {
            // The whole packet, the four trailing bytes included, has to fit in 512 bytes; a
            // longer one makes the indexing or Array.Copy throw.
            byte[] pacote = new byte[512];

            int i = 0;
            pacote[i++] = 1;
            pacote[i++] = 1;
            pacote[i++] = funcao;

            // Stops at the first null entry, so later parameters in the list are not sent.
            for (int p = 0; p < parametros_config.Count; p++)
            {
                if (parametros_config[p] != null)
                {
                    pacote[i++] = parametros_config[p].Marcador;
                    byte[] valorBytes = Encoding.UTF8.GetBytes(parametros_config[p].Valor);
                    Array.Copy(valorBytes, 0, pacote, i, valorBytes.Length);
                    i += valorBytes.Length;
                    pacote[i++] = (byte)';';
                }
                else { break; }
            }
            // The CRC covers every byte before it, as ValidaCRC checks on the other side.
            ushort crc_val = CalculaCRC(pacote, i);
            pacote[i++] = (byte)(crc_val >> 8);
            pacote[i++] = (byte)(crc_val & 0xFF);
            pacote[i++] = (byte)'\r';
            pacote[i++] = (byte)'\n';
            tam = i;
            return pacote;
        }

        /// <summary>
        /// Waits for the exporter to connect, then reads a single message of up to 512 bytes as
        /// UTF-8. A message equal to the pipe name is logged as a normal close and anything else as
        /// a mismatch.
        /// </summary>
        private void EscutarMensagem(NamedPipeServerStream pipeServer, string msg)
        {
            try
            {
                // Blocks until the exporter connects; this is why it runs on its own background
                // thread.
                pipeServer.WaitForConnection();
                byte[] buffer = new byte[512];
                int bytesLidos = pipeServer.Read(buffer, 0, buffer.Length);
                string recebida = Encoding.UTF8.GetString(buffer, 0, bytesLidos);

                if(recebida == msg) form.debug("Programa fechado: " + msg, 'd');
                else form.debug("Erro ao fechar programa. ORIG: " + msg + " -> REC" + recebida, 'd');
            }
            catch (Exception e)
            {
                form.debug("Erro no Named Pipe Server: " + e.Message, 'e');
            }
            finally
            {
                // The pipe is disposed in every case, so each export leaves no pipe open.
                pipeServer?.Dispose();
            }
        }
    }
}
