// Substituto do Microsoft SQL Server (que não roda aqui) para os testes do Ensaios_WIFI.
// Fala um subconjunto mínimo do protocolo TDS (MS-TDS), sem TLS, o suficiente para o
// System.Data.SqlClient do Mono abrir a conexão com login SQL e executar um INSERT parametrizado:
//   - PRELOGIN: responde VERSION, ENCRYPTION = ENCRYPT_NOT_SUP (o cliente não inicia TLS), INSTOPT, THREADID, MARS;
//   - LOGIN7: aceita só o usuário e a senha da linha de comando (senão erro 18456 "Login failed");
//   - RPC sp_executesql com "INSERT INTO <tabela>(...) VALUES (@a,...)" e parâmetros (NVARCHAR/VARCHAR,
//     inclusive PLP/max e NULL, e alguns tipos simples): grava a linha e devolve 1 linha afetada;
//   - lote SQL (SET ... etc.): aceita sem fazer nada; ATTENTION: confirma; o resto: erro TDS.
// Linha de comando:
//   ServidorSQL.exe <porta> <usuario> <senha> <arquivo_linhas>
// Escuta só em 127.0.0.1:<porta>, uma thread por conexão. Cada INSERT acrescenta UMA linha ao
// <arquivo_linhas> (UTF-8): a tabela e depois cada "@nome=valor", separados por tabulação.
// No valor, \ tab CR LF viram \\ \t \r \n; NULL vira \N.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ServidorSQL
{
    class Program
    {
        // tipos de pacote (MS-TDS 2.2.3.1.1)
        const byte PKT_LOTE = 0x01, PKT_RPC = 0x03, PKT_RESPOSTA = 0x04, PKT_ATENCAO = 0x06, PKT_LOGIN7 = 0x10, PKT_PRELOGIN = 0x12;
        // tokens (MS-TDS 2.2.7)
        const byte TK_ENVCHANGE = 0xE3, TK_LOGINACK = 0xAD, TK_ERRO = 0xAA, TK_RETURNSTATUS = 0x79;
        const byte TK_DONE = 0xFD, TK_DONEPROC = 0xFE, TK_DONEINPROC = 0xFF;
        const ushort DONE_MAIS = 0x01, DONE_ERRO = 0x02, DONE_CONTAGEM = 0x10, DONE_ATENCAO = 0x20;
        // SQL_Latin1_General_CP1_CI_AS: LCID 0x0409, flags, SortId 52
        static readonly byte[] COLACAO = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

        static string usuario_ok, senha_ok, arquivo_linhas;
        static readonly object trava_arquivo = new object();
        static int proximo_spid = 51;

        static int Main(string[] args)
        {
            if (args.Length != 4 || !int.TryParse(args[0], out int porta))
            {
                Console.Error.WriteLine("uso: ServidorSQL.exe <porta> <usuario> <senha> <arquivo_linhas>");
                return 2;
            }
            usuario_ok = args[1]; senha_ok = args[2]; arquivo_linhas = args[3];
            var escuta = new TcpListener(IPAddress.Loopback, porta);
            escuta.Start();
            escreve($"servidor SQL substituto escutando em 127.0.0.1:{porta}, gravando em {arquivo_linhas}");
            while (true)
            {
                TcpClient cliente = escuta.AcceptTcpClient();
                int spid = Interlocked.Increment(ref proximo_spid);
                new Thread(() => atende(cliente, spid)) { IsBackground = true }.Start();
            }
        }

        static void escreve(string msg)
        {
            lock (trava_arquivo) Console.WriteLine($"[{DateTime.Now:HH:mm:ss}] {msg}");
        }

        // ---------- uma conexão ----------

        class Conexao
        {
            public NetworkStream fluxo;
            public int spid, tamanho_pacote = 4096;
            public uint versao_tds = 0x74000004;
            public bool logado;
            public string usuario = "", banco = "";
        }

        static void atende(TcpClient cliente, int spid)
        {
            var c = new Conexao { fluxo = cliente.GetStream(), spid = spid };
            escreve($"#{spid} conexão de {cliente.Client.RemoteEndPoint}");
            try
            {
                while (le_mensagem(c.fluxo, out byte tipo, out byte[] dados))
                {
                    byte[] resposta;
                    try { resposta = trata_mensagem(c, tipo, dados); }
                    catch (Exception e)
                    {   // mensagem que não entendemos: erro TDS, a conexão continua
                        escreve($"#{spid} erro: {e.Message}");
                        resposta = junta(token_erro(50000, 1, 16, e.Message), token_done(TK_DONE, DONE_ERRO, 0, 0));
                    }
                    if (resposta != null) envia_pacote(c, resposta);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
            catch (Exception e) { escreve($"#{spid} erro inesperado: {e.Message}"); }
            cliente.Close();
            escreve($"#{spid} conexão encerrada");
        }

        static byte[] trata_mensagem(Conexao c, byte tipo, byte[] dados)
        {
            if (tipo == PKT_PRELOGIN && !c.logado) return trata_prelogin(c, dados);
            if (tipo == PKT_LOGIN7 && !c.logado) return trata_login(c, dados);
            if (!c.logado) throw new InvalidDataException($"pacote tipo 0x{tipo:X2} antes do login");
            switch (tipo)
            {
                case PKT_LOTE: return trata_lote(c, dados);
                case PKT_RPC: return trata_rpc(c, dados);
                case PKT_ATENCAO: return token_done(TK_DONE, DONE_ATENCAO, 0, 0);
                default: throw new NotSupportedException($"tipo de pacote 0x{tipo:X2} não suportado");
            }
        }

        // ---------- pacotes (MS-TDS 2.2.3) ----------

        static bool le_mensagem(Stream s, out byte tipo, out byte[] dados)
        {
            var msg = new MemoryStream();
            tipo = 0; dados = null;
            while (true)
            {
                byte[] cab = le_exato(s, 8);
                if (cab == null) return false;
                tipo = cab[0];
                int tamanho = (cab[2] << 8) | cab[3];   // big-endian, inclui o cabeçalho
                if (tamanho < 8) throw new IOException("tamanho de pacote inválido");
                byte[] corpo = le_exato(s, tamanho - 8);
                if (corpo == null) return false;
                msg.Write(corpo, 0, corpo.Length);
                if ((cab[1] & 0x01) != 0) break;        // EOM: fim da mensagem
            }
            dados = msg.ToArray();
            return true;
        }

        static byte[] le_exato(Stream s, int n)
        {
            var b = new byte[n];
            for (int lidos = 0; lidos < n;)
            {
                int r = s.Read(b, lidos, n - lidos);
                if (r <= 0) return null;
                lidos += r;
            }
            return b;
        }

        static void envia_pacote(Conexao c, byte[] dados)
        {
            int max = c.tamanho_pacote - 8, pos = 0;
            byte id = 1;
            do
            {
                int n = Math.Min(max, dados.Length - pos);
                bool ultimo = pos + n >= dados.Length;
                var p = new byte[n + 8];
                p[0] = PKT_RESPOSTA; p[1] = (byte)(ultimo ? 0x01 : 0x00);
                p[2] = (byte)((n + 8) >> 8); p[3] = (byte)(n + 8);
                p[4] = (byte)(c.spid >> 8); p[5] = (byte)c.spid; p[6] = id++;
                Buffer.BlockCopy(dados, pos, p, 8, n);
                c.fluxo.Write(p, 0, p.Length);
                pos += n;
            } while (pos < dados.Length);
        }

        // ---------- PRELOGIN (MS-TDS 2.2.6.5) ----------

        static byte[] trata_prelogin(Conexao c, byte[] dados)
        {
            byte cripto_cliente = 0xFF;
            for (int i = 0; i < dados.Length && dados[i] != 0xFF; i += 5)
            {
                int ofs = (dados[i + 1] << 8) | dados[i + 2], tam = (dados[i + 3] << 8) | dados[i + 4];
                if (dados[i] == 0x01 && tam >= 1) cripto_cliente = dados[ofs];
            }
            if (cripto_cliente == 0xFF) throw new InvalidDataException("PRELOGIN sem a opção ENCRYPTION");
            // opções da resposta: VERSION(6) ENCRYPTION(1) INSTOPT(1) THREADID(0) MARS(1)
            var opcoes = new (byte tk, byte[] v)[] {
                (0x00, new byte[] { 11, 0, 0x0B, 0xB8, 0, 0 }),  // 11.0.3000.0
                (0x01, new byte[] { 0x02 }),                     // ENCRYPT_NOT_SUP
                (0x02, new byte[] { 0x00 }),                     // instância: confere
                (0x03, new byte[0]),
                (0x04, new byte[] { 0x00 }),                     // sem MARS
            };
            var r = new MemoryStream();
            int ofs_dados = opcoes.Length * 5 + 1;
            foreach (var (tk, v) in opcoes)
            {
                r.WriteByte(tk);
                r.WriteByte((byte)(ofs_dados >> 8)); r.WriteByte((byte)ofs_dados);
                r.WriteByte((byte)(v.Length >> 8)); r.WriteByte((byte)v.Length);
                ofs_dados += v.Length;
            }
            r.WriteByte(0xFF);
            foreach (var (tk, v) in opcoes) r.Write(v, 0, v.Length);
            return r.ToArray();
        }

        // ---------- LOGIN7 (MS-TDS 2.2.6.4) ----------

        static byte[] trata_login(Conexao c, byte[] d)
        {
            var l = new Leitor(d);
            l.pos = 4; c.versao_tds = l.u32();
            int tam_pacote = (int)l.u32();
            if (tam_pacote >= 512 && tam_pacote <= 32767) c.tamanho_pacote = tam_pacote;
            string usuario = campo_login(d, 40, false), senha = campo_login(d, 44, true);
            string banco = campo_login(d, 68, false);
            if (usuario != usuario_ok || senha != senha_ok)
            {
                escreve($"#{c.spid} login RECUSADO para '{usuario}'");
                return junta(token_erro(18456, 1, 14, $"Login failed for user '{usuario}'."),
                             token_done(TK_DONE, DONE_ERRO, 0, 0));
            }
            // Any database name is accepted and only echoed back in the ENVCHANGE token. A real
            // SQL Server refuses a login to a database that does not exist.
            c.logado = true; c.usuario = usuario; c.banco = banco == "" ? "master" : banco;
            escreve($"#{c.spid} login aceito: usuário '{usuario}', banco '{c.banco}', TDS 0x{c.versao_tds:X8}, pacote {c.tamanho_pacote}");
            var colacao = new MemoryStream();
            colacao.WriteByte(7); colacao.WriteByte((byte)COLACAO.Length); colacao.Write(COLACAO, 0, COLACAO.Length); colacao.WriteByte(0);
            return junta(
                token_envchange(1, c.banco, "master"),
                token_com_tamanho(TK_ENVCHANGE, colacao.ToArray()),
                token_envchange(2, "us_english", ""),
                token_loginack(c),
                token_envchange(4, c.tamanho_pacote.ToString(), "4096"),
                token_done(TK_DONE, 0, 0, 0));
        }

        // par (offset, tamanho em caracteres) na posição 'onde' da estrutura LOGIN7; texto UCS-2
        static string campo_login(byte[] d, int onde, bool senha)
        {
            int ofs = d[onde] | (d[onde + 1] << 8), n = d[onde + 2] | (d[onde + 3] << 8);
            var b = new byte[n * 2];
            Buffer.BlockCopy(d, ofs, b, 0, b.Length);
            if (senha)   // o cliente troca os nibbles e depois faz XOR 0xA5: desfaz na ordem inversa
                for (int i = 0; i < b.Length; i++) { int x = b[i] ^ 0xA5; b[i] = (byte)(((x & 0x0F) << 4) | (x >> 4)); }
            return Encoding.Unicode.GetString(b);
        }

        // ---------- lote SQL (MS-TDS 2.2.6.7) ----------

        static byte[] trata_lote(Conexao c, byte[] d)
        {
            var l = new Leitor(d);
            pula_cabecalhos(c, l);
            string texto = l.ucs2((d.Length - l.pos) / 2).Trim();
            escreve($"#{c.spid} lote SQL ignorado: {(texto.Length > 60 ? texto.Substring(0, 60) + "..." : texto)}");
            return token_done(TK_DONE, 0, 0, 0);
        }

        static void pula_cabecalhos(Conexao c, Leitor l)
        {   // ALL_HEADERS (2.2.5.3) existe a partir do TDS 7.2
            if ((c.versao_tds >> 24) >= 0x72) { uint total = l.u32(); l.pos += (int)total - 4; }
        }

        // ---------- RPC sp_executesql (MS-TDS 2.2.6.6) ----------

        static byte[] trata_rpc(Conexao c, byte[] d)
        {
            var l = new Leitor(d);
            pula_cabecalhos(c, l);
            ushort tam_nome = l.u16();
            string proc = tam_nome == 0xFFFF ? (l.u16() == 10 ? "sp_executesql" : "?") : l.ucs2(tam_nome);
            l.u16(); // OptionFlags
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase) &&
                !proc.Equals("sys.sp_executesql", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException($"procedimento '{proc}' não suportado");
            var nomes = new List<string>(); var valores = new List<string>();
            while (l.pos < d.Length && d[l.pos] != 0xFF && d[l.pos] != 0x80)  // 0xFF/0x80: próximo RPC do lote
            {
                nomes.Add(l.ucs2(l.u8()));
                l.u8(); // StatusFlags
                valores.Add(le_valor(l));
            }
            // A real server runs several RPCs sent in one batch, while this stub rejects the whole
            // message with a TDS error.
            if (l.pos < d.Length) throw new NotSupportedException("mais de um RPC na mesma mensagem");
            if (valores.Count < 2 || valores[0] == null) throw new InvalidDataException("sp_executesql sem @stmt/@params");
            // Nothing is checked against a real table. The table name is taken from the statement
            // text, @params and the column list are ignored, and one row affected is reported even
            // when the table or columns would not exist. SQL Server would return an error in those
            // cases.
            string tabela = tabela_do_insert(valores[0]);
            var linha = new StringBuilder(tabela);
            for (int i = 2; i < nomes.Count; i++)
                linha.Append('\t').Append(nomes[i]).Append('=').Append(valores[i] == null ? "\\N" : escapa(valores[i]));
            lock (trava_arquivo) File.AppendAllText(arquivo_linhas, linha + "\n", new UTF8Encoding(false));
            escreve($"#{c.spid} INSERT em {tabela} com {nomes.Count - 2} parâmetros");
            return junta(token_done(TK_DONEINPROC, DONE_MAIS | DONE_CONTAGEM, 0xC3, 1),  // 0xC3 = INSERT
                         new byte[] { TK_RETURNSTATUS, 0, 0, 0, 0 },
                         token_done(TK_DONEPROC, 0, 0xE0, 0));
        }

        // nome da tabela logo após INSERT [INTO]; aceita [colchetes], "aspas" e esquema.tabela
        static string tabela_do_insert(string stmt)
        {
            string s = stmt.TrimStart();
            if (!s.StartsWith("INSERT", StringComparison.OrdinalIgnoreCase)) throw new NotSupportedException("só INSERT é suportado: " + stmt);
            s = s.Substring(6).TrimStart();
            if (s.StartsWith("INTO", StringComparison.OrdinalIgnoreCase) && s.Length > 4 && !char.IsLetterOrDigit(s[4]) && s[4] != '_')
                s = s.Substring(4).TrimStart();
            int i = 0; char fecha = '\0';
            for (; i < s.Length; i++)
            {
                char ch = s[i];
                if (fecha != '\0') { if (ch == fecha) fecha = '\0'; }
                else if (ch == '[') fecha = ']';
                else if (ch == '"') fecha = '"';
                else if (ch == '(' || char.IsWhiteSpace(ch) || ch == ';') break;
            }
            if (i == 0) throw new InvalidDataException("INSERT sem nome de tabela");
            return s.Substring(0, i);
        }

        static string escapa(string v) =>
            v.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        // TYPE_INFO + valor de um parâmetro (MS-TDS 2.2.5.4 / 2.2.5.5); null = NULL
        static string le_valor(Leitor l)
        {
            byte tipo = l.u8();
            switch (tipo)
            {
                case 0xE7: case 0xEF: case 0xA7: case 0xAF:   // NVARCHAR NCHAR VARCHAR CHAR
                {
                    ushort max = l.u16(); l.pos += 5;         // COLLATION
                    byte[] b = max == 0xFFFF ? le_plp(l) : le_ushort(l);
                    if (b == null) return null;
                    return tipo == 0xE7 || tipo == 0xEF ? Encoding.Unicode.GetString(b) : Encoding.GetEncoding(1252).GetString(b);
                }
                case 0xA5: case 0xAD:                         // VARBINARY BINARY
                {
                    ushort max = l.u16();
                    byte[] b = max == 0xFFFF ? le_plp(l) : le_ushort(l);
                    return b == null ? null : "0x" + BitConverter.ToString(b).Replace("-", "");
                }
                case 0x26: case 0x68: case 0x6D:             // INTN BITN FLTN
                {
                    l.u8();                                   // tamanho máximo
                    int n = l.u8();
                    if (n == 0) return null;
                    byte[] b = l.bytes(n);
                    if (tipo == 0x6D) return (n == 4 ? BitConverter.ToSingle(b, 0) : BitConverter.ToDouble(b, 0)).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    long v = 0;
                    for (int i = n - 1; i >= 0; i--) v = (v << 8) | b[i];
                    if (n < 8 && tipo == 0x26 && (b[n - 1] & 0x80) != 0 && n > 1) v -= 1L << (8 * n);
                    return v.ToString();
                }
                default: throw new NotSupportedException($"tipo de dado 0x{tipo:X2} não suportado");
            }
        }

        static byte[] le_ushort(Leitor l)
        {
            ushort n = l.u16();
            return n == 0xFFFF ? null : l.bytes(n);
        }

        static byte[] le_plp(Leitor l)
        {   // PLP (2.2.5.2.3): tamanho total de 8 bytes, pedaços com 4 bytes de tamanho, terminados por 0
            ulong total = l.u64();
            if (total == 0xFFFFFFFFFFFFFFFF) return null;
            var m = new MemoryStream();
            for (uint n; (n = l.u32()) != 0;) { byte[] b = l.bytes((int)n); m.Write(b, 0, b.Length); }
            return m.ToArray();
        }

        // ---------- tokens de resposta ----------

        static byte[] token_com_tamanho(byte token, byte[] corpo)
        {
            var r = new byte[corpo.Length + 3];
            r[0] = token; r[1] = (byte)corpo.Length; r[2] = (byte)(corpo.Length >> 8);
            Buffer.BlockCopy(corpo, 0, r, 3, corpo.Length);
            return r;
        }

        static byte[] b_varchar(string s)
        {
            var b = Encoding.Unicode.GetBytes(s);
            return junta(new[] { (byte)s.Length }, b);
        }

        static byte[] token_envchange(byte tipo, string novo, string velho) =>
            token_com_tamanho(TK_ENVCHANGE, junta(new[] { tipo }, b_varchar(novo), b_varchar(velho)));

        /// <summary>
        /// SQL Server answers LOGINACK with the TDS version it agrees to use. This stub echoes
        /// whatever version the client sent.
        /// </summary>
        static byte[] token_loginack(Conexao c)
        {
            uint v = c.versao_tds;  // devolve a versão TDS pedida, em big-endian
            return token_com_tamanho(TK_LOGINACK, junta(
                new byte[] { 1, (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v },
                b_varchar("Microsoft SQL Server"),
                new byte[] { 11, 0, 0x0B, 0xB8 }));
        }

        static byte[] token_erro(int numero, byte estado, byte classe, string texto)
        {
            var t = Encoding.Unicode.GetBytes(texto);
            return token_com_tamanho(TK_ERRO, junta(
                BitConverter.GetBytes(numero), new[] { estado, classe },
                BitConverter.GetBytes((ushort)texto.Length), t,
                b_varchar("ServidorSQL"), b_varchar(""), BitConverter.GetBytes(1)));
        }

        static byte[] token_done(byte token, ushort status, ushort comando, long linhas) =>
            junta(new[] { token }, BitConverter.GetBytes(status), BitConverter.GetBytes(comando), BitConverter.GetBytes(linhas));

        static byte[] junta(params byte[][] partes)
        {
            var m = new MemoryStream();
            foreach (var p in partes) m.Write(p, 0, p.Length);
            return m.ToArray();
        }

        // leitura little-endian sequencial
        class Leitor
        {
            readonly byte[] d; public int pos;
            public Leitor(byte[] dados) { d = dados; }
            public byte[] bytes(int n)
            {
                if (n < 0 || pos + n > d.Length) throw new InvalidDataException("mensagem truncada");
                var b = new byte[n]; Buffer.BlockCopy(d, pos, b, 0, n); pos += n; return b;
            }
            public byte u8() => bytes(1)[0];
            public ushort u16() => BitConverter.ToUInt16(bytes(2), 0);
            public uint u32() => BitConverter.ToUInt32(bytes(4), 0);
            public ulong u64() => BitConverter.ToUInt64(bytes(8), 0);
            public string ucs2(int caracteres) => Encoding.Unicode.GetString(bytes(caracteres * 2));
        }
    }
}
