using System;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using PdfSharp.Fonts;
using Serilog;

namespace ExportarResultados
{
    static class Program
    {
        // Os logos são desenhados só quando o arquivo existe (ResultadoPDF).
        public static string imagemLOGO_220x100 = "..\\Sistema\\Imagens\\logo_220x100.png";
        public static string imagemLOGO_88x40 = "..\\Sistema\\Imagens\\logo_88x40.png";
        public static string arquivoLog = "..\\Sistema\\Logs\\ExportarResultados\\log.txt";

        /// <summary>
        /// Iniciado pelo Ensaios_WIFI (ControleTCP.salvar_pdf) com um argumento "PDF;<resultado
        /// json>;<pdf>": grava o PDF do resultado e devolve o nome do PDF, sem pasta nem extensão, no
        /// pipe "ExportarResultados" + esse nome, que o Ensaios_WIFI espera.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-US");
            CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
            ILogger logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.File(arquivoLog).CreateLogger();
            GlobalFontSettings.FontResolver = new ResolvedorFontes();

            string[] comando = args.Length == 1 ? args[0].Split(';') : new string[0];
            if (comando.Length != 3 || comando[0] != "PDF")
            {
                logger.Error("Argumento inválido: " + string.Join(" ", args));
                return 1;
            }

            string gravado = null;
            Resultado_Final resultado = null;
            try
            {
                resultado = JsonSerializer.Deserialize<Resultado_Final>(File.ReadAllText(comando[1]));
            }
            catch (Exception ex)
            {
                logger.Error("Resultado não pode ser lido: " + comando[1] + " - " + ex.Message);
            }
            if (resultado != null && resultado.resultado != null)
            {
                gravado = new ResultadoPDF(resultado, comando[1], comando[2], logger).gravaResultadoPDF();
                if (gravado != null) logger.Information("PDF gravado: " + gravado);
            }

            string nome = Path.GetFileNameWithoutExtension(comando[2]);
            try
            {
                using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", "ExportarResultados" + nome, PipeDirection.Out))
                {
                    pipe.Connect(5000);
                    byte[] mensagem = Encoding.UTF8.GetBytes("ExportarResultados" + nome);
                    pipe.Write(mensagem, 0, mensagem.Length);
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Ensaios_WIFI não avisado pelo pipe: " + ex.Message);
            }
            (logger as IDisposable)?.Dispose();
            return gravado != null ? 0 : 1;
        }
    }

    /// <summary>
    /// O PDFsharp 6 não acha fontes sozinho: toda família usa a Times New Roman da pasta de fontes do
    /// Windows, ou a Liberation Serif (pacote fonts-liberation) no Linux, regular e negrito.
    /// </summary>
    class ResolvedorFontes : IFontResolver
    {
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo(bold ? "Serif-Bold" : "Serif-Regular");
        }

        public byte[] GetFont(string faceName)
        {
            bool negrito = faceName == "Serif-Bold";
            string windows = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Fonts), negrito ? "timesbd.ttf" : "times.ttf");
            string liberation = "/usr/share/fonts/truetype/liberation/" + (negrito ? "LiberationSerif-Bold.ttf" : "LiberationSerif-Regular.ttf");
            return File.ReadAllBytes(File.Exists(windows) ? windows : liberation);
        }
    }
}
