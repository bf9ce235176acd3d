// Substituto do testador de segurança elétrica HGF148 (equipamento que não temos aqui).
// Conecta-se ao servidor TCP do Ensaios_WIFI como cliente e fala o mesmo protocolo do aparelho:
// responde ao pedido de informações (função 2), envia heartbeat (função 1) a cada N segundos,
// recebe a configuração de ensaio (função 6) e devolve um resultado (função 3) calculado com
// medições fixas (uma medição HP para todos os testes HP, uma GB para todos os testes GB, uma TF),
// pede reenvio (função 12) quando o CRC falha e reenvia o último pacote quando o servidor pede.
// Cada linha digitada na entrada padrão é um ensaio iniciado no próprio testador: a última
// configuração recebida roda de novo e o resultado vai com a linha como descrição.
// Reconecta sozinho se a conexão cair; roda até ser encerrado.
//
// Linha de comando:
//   TestadorHGF148.exe <ip> <porta> <identificacao> [--hp V:I] [--gb I:R] [--tf V:I:PAP:PAT:FP] [--heartbeat segundos]
// Números com '.' como separador decimal. Padrões: --hp 1500:0.0005  --gb 25:0.05
//   --tf 220:1.2:264:250:0.95  --heartbeat 5
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace TestadorHGF148
{
    class Program
    {
        const byte MODELO_HGF148 = (byte)'8';
        const int INTERVALO_ENTRE_PACOTES_MS = 250; // o servidor junta tudo o que leu até um '\n' num só pacote
        static readonly CultureInfo INV = CultureInfo.InvariantCulture;

        static string identificacao;
        static double hp_v = 1500, hp_i = 0.0005, gb_i = 25, gb_r = 0.05;
        static double tf_v = 220, tf_i = 1.2, tf_pap = 264, tf_pat = 250, tf_fp = 0.95;
        static int heartbeat_s = 5;

        static readonly object trava_envio = new object();
        static TcpClient cliente;
        static NetworkStream fluxo;
        static byte[] ultimo_pacote;
        static volatile bool info_enviada;
        static volatile Dictionary<byte, List<string>> ultima_configuracao;

        static int Main(string[] args)
        {
            try { Console.OutputEncoding = new UTF8Encoding(false); } catch { }
            if (!le_argumentos(args))
            {
                Console.Error.WriteLine("Uso: TestadorHGF148.exe <ip> <porta> <identificacao> [--hp V:I] [--gb I:R] [--tf V:I:PAP:PAT:FP] [--heartbeat segundos]");
                return 1;
            }
            string ip = args[0];
            int porta = int.Parse(args[1], INV);
            log($"Testador HGF148 '{identificacao}': HP {fmt(hp_v)} V / {fmt(hp_i)} A, GB {fmt(gb_i)} A / {fmt(gb_r)} ohm, " +
                $"TF {fmt(tf_v)} V / {fmt(tf_i)} A / {fmt(tf_pap)} VA / {fmt(tf_pat)} W / FP {fmt(tf_fp)}, heartbeat {heartbeat_s} s");

            new Thread(laco_heartbeat) { IsBackground = true }.Start();
            new Thread(laco_entrada) { IsBackground = true }.Start();
            while (true)
            {
                TcpClient c = conecta(ip, porta);
                lock (trava_envio) { cliente = c; fluxo = c.GetStream(); ultimo_pacote = null; info_enviada = false; }
                laco_leitura(c);
                lock (trava_envio) { fluxo = null; cliente = null; info_enviada = false; }
                c.Close();
                log("Conexão encerrada; reconectando");
            }
        }

        static bool le_argumentos(string[] args)
        {
            if (args.Length < 3 || !int.TryParse(args[1], NumberStyles.Integer, INV, out int porta) || porta <= 0 || porta > 65535) return false;
            identificacao = args[2];
            if (identificacao.Length == 0 || identificacao.IndexOfAny(new[] { ';', '\r', '\n' }) >= 0 || Encoding.UTF8.GetByteCount(identificacao) != identificacao.Length || identificacao.Length > 21)
            {
                Console.Error.WriteLine("Identificação deve ser ASCII, até 21 caracteres, sem ';'");
                return false;
            }
            for (int i = 3; i < args.Length; i++)
            {
                if (i + 1 >= args.Length) return false;
                string v = args[++i];
                double[] n;
                switch (args[i - 1])
                {
                    case "--hp": if ((n = le_numeros(v, 2)) == null) return false; hp_v = n[0]; hp_i = n[1]; break;
                    case "--gb": if ((n = le_numeros(v, 2)) == null) return false; gb_i = n[0]; gb_r = n[1]; break;
                    case "--tf":
                        if ((n = le_numeros(v, 5)) == null) return false;
                        tf_v = n[0]; tf_i = n[1]; tf_pap = n[2]; tf_pat = n[3]; tf_fp = n[4]; break;
                    case "--heartbeat": if (!int.TryParse(v, NumberStyles.Integer, INV, out heartbeat_s) || heartbeat_s <= 0) return false; break;
                    default: return false;
                }
            }
            return true;
        }

        static double[] le_numeros(string texto, int quantidade)
        {
            string[] partes = texto.Split(':');
            if (partes.Length != quantidade) return null;
            double[] n = new double[quantidade];
            for (int i = 0; i < quantidade; i++)
                if (!double.TryParse(partes[i], NumberStyles.Float, INV, out n[i])) return null;
            return n;
        }

        static TcpClient conecta(string ip, int porta)
        {
            while (true)
            {
                TcpClient c = new TcpClient();
                try { c.Connect(ip, porta); log($"Conectado a {ip}:{porta}"); return c; }
                catch (Exception e) { c.Close(); log($"Falha ao conectar a {ip}:{porta} ({e.Message}); nova tentativa em 2 s"); }
                Thread.Sleep(2000);
            }
        }

        // Acumula bytes até um pacote terminar em '\r','\n' com CRC válido (pode chegar em partes
        // ou vários juntos). Se o buffer termina em '\r','\n' e nenhum prefixo tem CRC válido, pede reenvio.
        static void laco_leitura(TcpClient c)
        {
            List<byte> buffer = new List<byte>();
            byte[] leitura = new byte[1024];
            try
            {
                while (true)
                {
                    int n = c.GetStream().Read(leitura, 0, leitura.Length);
                    if (n <= 0) return;
                    for (int i = 0; i < n; i++) buffer.Add(leitura[i]);
                    bool achou = true;
                    while (achou)
                    {
                        achou = false;
                        for (int fim = 7; fim <= buffer.Count; fim++)
                        {
                            if (buffer[fim - 2] != '\r' || buffer[fim - 1] != '\n') continue;
                            byte[] pkt = buffer.GetRange(0, fim).ToArray();
                            if (!ValidaCRC(pkt)) continue;
                            buffer.RemoveRange(0, fim);
                            trata_pacote(pkt);
                            achou = true;
                            break;
                        }
                    }
                    if (buffer.Count >= 7 && buffer[buffer.Count - 2] == '\r' && buffer[buffer.Count - 1] == '\n')
                    {
                        log($"Pacote recebido com CRC inválido ({buffer.Count} bytes); pedindo reenvio (função 12)");
                        buffer.Clear();
                        envia_pacote(monta_pacote(12, new byte[0]), "Pedido de reenvio enviado (função 12)");
                    }
                    if (buffer.Count > 4096) buffer.Clear();
                }
            }
            catch (Exception e)
            {
                log("Erro de leitura: " + e.Message);
            }
        }

        static void trata_pacote(byte[] pkt)
        {
            if (pkt[0] != 1 || pkt[1] != 1) { log("Pacote ignorado: não começa com 1,1"); return; }
            switch (pkt[2])
            {
                case 1: log("Recebido: resposta do servidor (função 1)"); break;
                case 2:
                    log("Recebido: pedido de informações (função 2)");
                    byte[] texto = Encoding.ASCII.GetBytes(identificacao + ";HGF148");
                    byte[] carga = new byte[2 + texto.Length];
                    carga[0] = MODELO_HGF148;
                    carga[1] = 0;
                    Array.Copy(texto, 0, carga, 2, texto.Length);
                    if (envia_pacote(monta_pacote(2, carga), $"Informações enviadas: {identificacao};HGF148")) info_enviada = true;
                    break;
                case 3: log("Recebido: servidor confirmou o resultado (função 3)"); break;
                case 6:
                    ultima_configuracao = le_configuracao(pkt);
                    envia_resultado(ultima_configuracao, valor_cfg(ultima_configuracao, 16, 0, ""));
                    break;
                case 12:
                    byte[] ultimo;
                    lock (trava_envio) ultimo = ultimo_pacote;
                    if (ultimo == null) log("Recebido: pedido de reenvio (função 12), mas nada foi enviado ainda");
                    else envia_pacote(ultimo, $"Recebido pedido de reenvio (função 12): reenviado último pacote (função {ultimo[2]}, {ultimo.Length} bytes)");
                    break;
                default: log($"Recebido: função desconhecida {pkt[2]} ({pkt.Length} bytes)"); break;
            }
        }

        // Carga da função 6: repetições de <marcador><valor UTF-8>';'. Marcadores repetidos
        // (um por teste) ficam na lista na ordem recebida.
        static Dictionary<byte, List<string>> le_configuracao(byte[] pkt)
        {
            var cfg = new Dictionary<byte, List<string>>();
            int i = 3, fim = pkt.Length - 4;
            while (i < fim)
            {
                byte marcador = pkt[i++];
                int inicio = i;
                while (i < fim && pkt[i] != ';') i++;
                if (!cfg.ContainsKey(marcador)) cfg[marcador] = new List<string>();
                cfg[marcador].Add(Encoding.UTF8.GetString(pkt, inicio, i - inicio));
                i++;
            }
            log($"Configuração recebida: descricao={valor_cfg(cfg, 16, 0, "")}, HP={valor_cfg(cfg, 5, 0, "0")}, " +
                $"GB={valor_cfg(cfg, 4, 0, "0")}, TF={valor_cfg(cfg, 17, 0, "0")}");
            return cfg;
        }

        static string valor_cfg(Dictionary<byte, List<string>> cfg, byte marcador, int k, string padrao)
        {
            return cfg.TryGetValue(marcador, out var lista) && k < lista.Count ? lista[k].Trim() : padrao;
        }

        // Limite ausente ou inválido vira NaN: qualquer comparação com ele é falsa (não reprova).
        static double numero_cfg(Dictionary<byte, List<string>> cfg, byte marcador, int k = 0)
        {
            return double.TryParse(valor_cfg(cfg, marcador, k, ""), NumberStyles.Float, INV, out double v) ? v : double.NaN;
        }

        static int inteiro_cfg(Dictionary<byte, List<string>> cfg, byte marcador)
        {
            return int.TryParse(valor_cfg(cfg, marcador, 0, "0"), NumberStyles.Integer, INV, out int v) && v > 0 ? v : 0;
        }

        // Ensaio iniciado no testador: a linha digitada é a descrição do resultado.
        static void laco_entrada()
        {
            string linha;
            while ((linha = Console.ReadLine()) != null)
            {
                if (linha.Trim() == "") log("Linha vazia: nenhum ensaio iniciado");
                else if (ultima_configuracao == null) log($"Nenhuma configuração recebida ainda: ensaio '{linha}' não iniciado");
                else envia_resultado(ultima_configuracao, linha);
            }
        }

        static void envia_resultado(Dictionary<byte, List<string>> cfg, string descricao)
        {
            var campos = new List<KeyValuePair<byte, byte[]>>();
            bool aprovado = true;
            var resumo = new StringBuilder();
            Action<byte, string> add = (m, v) => campos.Add(new KeyValuePair<byte, byte[]>(m, Encoding.ASCII.GetBytes(valor_seguro(m, v))));

            int n_hp = inteiro_cfg(cfg, 5), n_gb = inteiro_cfg(cfg, 4);
            campos.Add(new KeyValuePair<byte, byte[]>(1, new[] { MODELO_HGF148 }));
            add(2, identificacao);
            add(3, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", INV));
            int indice_final = campos.Count;
            add(5, descricao);
            add(6, valor_cfg(cfg, 15, 0, ""));
            add(7, valor_cfg(cfg, 3, 0, "0"));
            add(8, n_hp.ToString(INV));
            for (int k = 1; k <= n_hp; k++)
            {
                string r = "APROVADO";
                if (hp_i > numero_cfg(cfg, 14, k - 1)) r = "REP-IMAX";
                else if (hp_v < numero_cfg(cfg, 11, k - 1) || hp_v > numero_cfg(cfg, 12, k - 1)) r = "REPROVADO";
                aprovado &= r == "APROVADO";
                resumo.Append($" HP{k}={r}");
                add(9, $"{k}_{r}"); add(11, $"{k}_{fmt(hp_v)}"); add(12, $"{k}_{fmt(hp_i)}");
            }
            add(14, valor_cfg(cfg, 2, 0, "0"));
            add(15, n_gb.ToString(INV));
            for (int k = 1; k <= n_gb; k++)
            {
                string r = gb_r > numero_cfg(cfg, 8, k - 1) ? "REPROVADO" : "APROVADO";
                aprovado &= r == "APROVADO";
                resumo.Append($" GB{k}={r}");
                add(16, $"{k}_{r}"); add(17, $"{k}_{fmt(gb_i)}"); add(18, $"{k}_{fmt(gb_r)}");
            }
            string tf = valor_cfg(cfg, 17, 0, "0");
            if (tf == "") tf = "0";
            add(19, tf);
            if (tf != "0")
            {
                string r = "APROVADO";
                double[] medidas = { tf_v, tf_i, tf_pap, tf_pat, tf_fp };
                string[] nomes = { "V", "I", "PAP", "PAT", "FP" };
                for (int j = 0; j < 5 && r == "APROVADO"; j++)
                {
                    if (medidas[j] < numero_cfg(cfg, (byte)(19 + 2 * j))) r = "REP-" + nomes[j] + "MIN";
                    else if (medidas[j] > numero_cfg(cfg, (byte)(20 + 2 * j))) r = "REP-" + nomes[j] + "MAX";
                }
                aprovado &= r == "APROVADO";
                resumo.Append($" TF={r}");
                add(20, r);
                for (int j = 0; j < 5; j++) add((byte)(21 + j), fmt(medidas[j]));
            }
            add(26, valor_cfg(cfg, 1, 0, "0"));
            string final = aprovado ? "APROVADO" : "REPROVADO";
            campos.Insert(indice_final, new KeyValuePair<byte, byte[]>(4, Encoding.ASCII.GetBytes(final)));

            var carga = new List<byte>();
            foreach (var c in campos) { carga.Add(c.Key); carga.AddRange(c.Value); carga.Add((byte)';'); }
            envia_pacote(monta_pacote(3, carga.ToArray()), $"Resultado enviado: {final} ({resumo.ToString().Trim()})");
        }

        // Valores do resultado: ASCII, no máximo 21 bytes, sem ';', '\r' ou '\n'.
        static string valor_seguro(byte marcador, string valor)
        {
            var sb = new StringBuilder();
            foreach (char ch in valor) sb.Append(ch < 32 || ch > 126 || ch == ';' ? '_' : ch);
            string s = sb.Length > 21 ? sb.ToString(0, 21) : sb.ToString();
            if (s != valor) log($"Aviso: valor do marcador {marcador} ajustado de '{valor}' para '{s}'");
            return s;
        }

        static string fmt(double v) { return v.ToString("0.#########", INV); }

        static void laco_heartbeat()
        {
            while (true)
            {
                Thread.Sleep(heartbeat_s * 1000);
                if (info_enviada) envia_pacote(monta_pacote(1, new byte[0]), "Heartbeat enviado (função 1)");
            }
        }

        // Um pacote por vez: a trava fica presa durante a escrita e um intervalo depois dela, para
        // que o servidor nunca leia dois pacotes de uma vez. O pedido de reenvio (12) não vira "último pacote".
        static bool envia_pacote(byte[] pkt, string mensagem)
        {
            lock (trava_envio)
            {
                if (fluxo == null) return false;
                try
                {
                    log(mensagem);
                    fluxo.Write(pkt, 0, pkt.Length);
                    if (pkt[2] != 12) ultimo_pacote = pkt;
                    Thread.Sleep(INTERVALO_ENTRE_PACOTES_MS);
                    return true;
                }
                catch (Exception e)
                {
                    log("Erro ao enviar: " + e.Message);
                    cliente?.Close(); // a leitura percebe e reconecta
                    return false;
                }
            }
        }

        static byte[] monta_pacote(byte funcao, byte[] carga)
        {
            byte[] pkt = new byte[3 + carga.Length + 4];
            pkt[0] = 1; pkt[1] = 1; pkt[2] = funcao;
            Array.Copy(carga, 0, pkt, 3, carga.Length);
            int n = 3 + carga.Length;
            ushort crc = CalculaCRC(pkt, n);
            pkt[n] = (byte)(crc >> 8);
            pkt[n + 1] = (byte)(crc & 0xFF);
            pkt[n + 2] = (byte)'\r';
            pkt[n + 3] = (byte)'\n';
            return pkt;
        }

        static bool ValidaCRC(byte[] pkt)
        {
            int n = pkt.Length - 4;
            ushort crc = CalculaCRC(pkt, n);
            return pkt[n] == (byte)(crc >> 8) && pkt[n + 1] == (byte)(crc & 0xFF);
        }

        // Mesmo CRC do servidor (polinômio refletido 0xA001, valor inicial 0xFFFF); byte alto enviado primeiro.
        static ushort CalculaCRC(byte[] pkt, int num_bytes)
        {
            const ushort genpoly = 0xa001;
            ushort crc = 0xffff;
            for (int i = 0; i < num_bytes; ++i)
            {
                crc ^= pkt[i];
                for (int bit = 0; bit <= 7; ++bit)
                {
                    if ((crc & 1) != 0) { crc = (ushort)(crc >> 1); crc = (ushort)(crc ^ genpoly); }
                    else crc = (ushort)(crc >> 1);
                }
            }
            return crc;
        }

        static void log(string mensagem)
        {
            Console.WriteLine($"[{DateTime.Now:HH:mm:ss}] {mensagem}");
        }
    }
}
