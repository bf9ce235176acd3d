/*
 * Shared test infrastructure. Ambiente rebuilds a folder tree beside the test binaries on first
 * use, and its helpers write files, read private fields and poll conditions. Ui owns one STA
 * thread with a message loop that every form in the tests lives on, and it records and closes each
 * message box. TestadorTeste plays the tester end of the TCP protocol, framing packets with a
 * CRC-16 and reading them back up to CR LF. Parallel test runs are disabled because all tests
 * share the current directory, the Sistema files, the Ui thread and its message list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Testes
{
    /// <summary>
    /// Uma pasta Ambiente/ (refeita a cada execução) com Sistema/, ExportarResultados/ e a pasta de
    /// trabalho teste/ lado a lado, como bin/: os caminhos "..\Sistema\..." dos programas caem nela
    /// (MONO_IOMAP=all no Mono).
    /// </summary>
    static class Ambiente
    {
        /// <summary>
        /// Both roots are fixed on first use of Ambiente; sistema is where every Arquivo path
        /// points.
        /// </summary>
        public static readonly string raiz = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Ambiente");
        public static readonly string sistema = Path.Combine(raiz, "Sistema");

        /// <summary>
        /// A static constructor runs once, before the first member of Ambiente is used. The tree is
        /// therefore wiped and rebuilt once per test run, not per test, and files written by one
        /// test stay visible to the next.
        /// </summary>
        static Ambiente()
        {
            if (Directory.Exists(raiz)) Directory.Delete(raiz, true);
            Directory.CreateDirectory(Path.Combine(raiz, "teste"));
            // Arquivo only creates files, so every subfolder a test writes into, such as Temp or
            // Ensaios, must exist here first.
            foreach (string pasta in new[] { "Logs/Ensaios_WIFI", "Logs/APP_configuracoes", "Temp", "Resultados", "PDF", "Ensaios" })
                Directory.CreateDirectory(Path.Combine(sistema, pasta));
            Directory.CreateDirectory(Path.Combine(raiz, "ExportarResultados"));
            // Copies the libraries and the two executables into ExportarResultados, so
            // ExportarResultados.exe can run from that folder with its libraries beside it; the
            // PDF test waits for it to close.
            foreach (string arquivo in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
                if (arquivo.EndsWith(".dll") || arquivo.EndsWith("ExportarResultados.exe") || arquivo.EndsWith("Ensaios_WIFI.exe"))
                    File.Copy(arquivo, Path.Combine(raiz, "ExportarResultados", Path.GetFileName(arquivo)));
            // Switched last, after every folder exists.
            Directory.SetCurrentDirectory(Path.Combine(raiz, "teste"));
        }

        /// <summary>
        /// Returns Sistema/nome. When texto is given, it first overwrites the file with it; without
        /// texto, nothing is checked or created.
        /// </summary>
        public static string Arquivo(string nome, string texto = null)
        {
            string caminho = Path.Combine(sistema, nome);
            if (texto != null) File.WriteAllText(caminho, texto);
            return caminho;
        }

        /// <summary>
        /// Reads a field by name, private ones included, which is how tests reach designer
        /// controls. An unknown name makes GetField return null, so GetValue throws; a wrong T
        /// throws on the cast.
        /// </summary>
        public static T Campo<T>(object objeto, string nome)
        {
            return (T)objeto.GetType().GetField(nome, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objeto);
        }

        /// <summary>
        /// Polls every 50 ms. With the default 15000 that is 300 checks plus a final one. It
        /// returns the result instead of throwing, so callers wrap it in Assert.True where the
        /// condition must hold. The time spent inside condition is not counted, so the real wait
        /// can be longer.
        /// </summary>
        public static bool Espera(Func<bool> condicao, int ms = 15000)
        {
            for (int t = 0; t < ms; t += 50) { if (condicao()) return true; Thread.Sleep(50); }
            return condicao();
        }
    }

    /// <summary>
    /// Uma thread de tela para os formulários dos testes; fecha cada MessageBox e guarda o texto.
    /// </summary>
    static class Ui
    {
        /// <summary>
        /// Created on the UI thread; Invoke and BeginInvoke on it run delegates there.
        /// </summary>
        static Control marshal;
        /// <summary>
        /// Written by the timer on the UI thread and read by test threads, so every access takes a
        /// lock on it.
        /// </summary>
        public static readonly List<string> mensagens = new List<string>();

        /// <summary>
        /// The constructor blocks until the thread has created the control and started the timer.
        /// Only then is marshal set, so no Invoke can run before the control's handle exists.
        /// </summary>
        static Ui()
        {
            ManualResetEventSlim pronto = new ManualResetEventSlim();
            Control controle = null;
            List<string> lista = mensagens;
            Thread thread = new Thread(() =>
            {
                controle = new Control();
                // Forces the window handle to be created on this thread; Invoke needs a handle.
                controle.CreateControl();
                System.Windows.Forms.Timer fecha = new System.Windows.Forms.Timer { Interval = 100 };
                // The form type name and the private field msgbox_text belong to the WinForms
                // implementation in use, so this only works where those names exist.
                fecha.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            lock (lista) lista.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                            f.Close();
                            // At most one box is closed per tick. Returning also stops enumerating
                            // OpenForms after Close has removed an entry from it.
                            return;
                        }
                };
                fecha.Start();
                pronto.Set();
                // A message loop with no main form runs until the process ends; IsBackground keeps
                // it from holding the process open.
                Application.Run();
            });
            thread.IsBackground = true;
            // WinForms requires a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            pronto.Wait();
            marshal = controle;
        }

        /// <summary>
        /// Blocks until the delegate finishes and rethrows its exception in the caller, so asserts
        /// inside Executa fail the test normally.
        /// </summary>
        public static T Executa<T>(Func<T> f) { return (T)marshal.Invoke(f); }
        public static void Executa(Action a) { marshal.Invoke(a); }
        /// <summary>
        /// Queues the delegate and returns at once; use it for actions whose handler does not
        /// return quickly.
        /// </summary>
        public static void Inicia(Action a) { marshal.BeginInvoke(a); }

        /// <summary>
        /// Waits up to 5 s for any message, returns the newest (or null if none) and clears the
        /// list. Each call therefore sees only messages raised since the previous call, and older
        /// ones are dropped.
        /// </summary>
        public static string UltimaMensagem()
        {
            Ambiente.Espera(() => { lock (mensagens) return mensagens.Count > 0; }, 5000);
            lock (mensagens) { string m = mensagens.Count > 0 ? mensagens[mensagens.Count - 1] : null; mensagens.Clear(); return m; }
        }
    }

    /// <summary>
    /// O lado do testador no protocolo: 1, 1, função, dados, CRC alto, CRC baixo, CR, LF.
    /// </summary>
    public class TestadorTeste : IDisposable
    {
        TcpClient cliente;
        NetworkStream stream;

        // local: outro endereço de loopback, para o servidor ver outro testador (ele fecha a conexão
        // anterior do mesmo IP)
        public TestadorTeste(int porta, string local = null)
        {
            // Port 0 lets the system pick the local port; only the local address is chosen.
            cliente = local == null ? new TcpClient() : new TcpClient(new IPEndPoint(IPAddress.Parse(local), 0));
            cliente.Connect(IPAddress.Loopback, porta);
            stream = cliente.GetStream();
            // Makes a missing reply surface as an IOException after 15 s instead of a hang.
            stream.ReadTimeout = 15000;
        }

        /// <summary>
        /// CRC-16 with initial value 0xFFFF and reflected polynomial 0xA001, the MODBUS variant.
        /// Its check value for ASCII "123456789" is 0x4B37, as a test asserts. Only the first
        /// tamanho bytes are used.
        /// </summary>
        public static ushort Crc(byte[] dados, int tamanho)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < tamanho; i++)
            {
                crc ^= dados[i];
                for (int b = 0; b < 8; b++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        public static byte[] Pacote(byte funcao, byte[] dados)
        {
            // Seven bytes of framing around the data. With empty data the packet is 1, 1, funcao,
            // CRC high, CRC low, 13, 10.
            byte[] p = new byte[dados.Length + 7];
            p[0] = 1; p[1] = 1; p[2] = funcao;
            dados.CopyTo(p, 3);
            // The CRC covers the header and the data, and is stored high byte first.
            ushort crc = Crc(p, dados.Length + 3);
            p[dados.Length + 3] = (byte)(crc >> 8);
            p[dados.Length + 4] = (byte)(crc & 0xFF);
            p[dados.Length + 5] = 13;
            p[dados.Length + 6] = 10;
            return p;
        }

        // o pacote como o ControleTCP o passa adiante depois do ValidaCRC: o CRC trocado por CR LF
        public static byte[] Recebido(byte funcao, byte[] dados)
        {
            // The length is unchanged: with empty data the result is 1, 1, funcao, 13, 10, 13, 10.
            byte[] p = Pacote(funcao, dados);
            p[p.Length - 4] = 13;
            p[p.Length - 3] = 10;
            return p;
        }

        // dados de um resultado (função 3): marcador + valor + ';' por campo
        public static byte[] Campos(params object[] marcador_valor)
        {
            // Markers pass through Convert.ToByte, so int markers above 255 throw. A byte value is
            // added raw; a string is ASCII-encoded, so non-ASCII characters become '?'. Example:
            // (5, "GER_a") gives 5, 'G', 'E', 'R', '_', 'a', ';'.
            List<byte> dados = new List<byte>();
            for (int i = 0; i < marcador_valor.Length; i += 2)
            {
                dados.Add(Convert.ToByte(marcador_valor[i]));
                dados.AddRange(marcador_valor[i + 1] is byte b ? new[] { b } : Encoding.ASCII.GetBytes((string)marcador_valor[i + 1]));
                dados.Add((byte)';');
            }
            return dados.ToArray();
        }

        /// <summary>
        /// The 150 ms pause spaces out packets sent back to back.
        /// </summary>
        public void Envia(byte[] pacote) { stream.Write(pacote, 0, pacote.Length); Thread.Sleep(150); }

        public byte[] Recebe()
        {
            List<byte> p = new List<byte>();
            // Seven bytes is the smallest packet, so a reply is complete once it has at least
            // seven bytes and ends in CR LF.
            while (p.Count < 7 || p[p.Count - 2] != 13 || p[p.Count - 1] != 10)
            {
                int b = stream.ReadByte();
                // A closed connection ends the read with an exception rather than returning a
                // short packet.
                if (b < 0) throw new IOException("conexão fechada");
                p.Add((byte)b);
            }
            return p.ToArray();
        }

        // pula as respostas de heartbeat até o pacote da função pedida
        public byte[] RecebeFuncao(byte funcao)
        {
            byte[] p;
            // Keeps reading until a packet with the requested function arrives; if none arrives,
            // the read timeout throws.
            do p = Recebe(); while (p[2] != funcao);
            return p;
        }

        public void Dispose() { cliente.Close(); }
    }
}
