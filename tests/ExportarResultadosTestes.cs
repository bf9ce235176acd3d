/*
 * These tests run ExportarResultados.exe from start to finish. Each one saves a result as JSON and
 * starts the program with "PDF;json;pdf". A named pipe server waits for the program's reply while
 * it runs. The test then checks the exit code, the pipe message and the PDF text that pdftotext
 * extracts. Resultado builds the input file, Exporta runs the program and gathers its output, and
 * Texto reads the generated PDF.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading.Tasks;
using Ensaios_WIFI;
using Xunit;

namespace Testes
{
    /// <summary>
    /// O ExportarResultados como o Ensaios_WIFI o inicia: um processo com "PDF;json;pdf" que responde
    /// no pipe "ExportarResultados" + nome do PDF.
    /// </summary>
    public class ExportarResultadosTestes
    {
        /// <summary>
        /// Builds a Resultado_Final from the marker/value pairs in campos and may attach a
        /// configuration with operator, code and numbered settings. It writes the result as JSON
        /// under Resultados and returns the path.
        /// </summary>
        static string Resultado(string nome, bool com_configuracao, params object[] campos)
        {
            Resultado_Final resultado = new Resultado_Final();
            resultado.extrair_resultado(TestadorTeste.Recebido(3, TestadorTeste.Campos(campos)));
            if (com_configuracao)
            {
                resultado.configuracao = new Configuracao_ensaio();
                resultado.configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.NOME_OPERADOR, "Maria");
                resultado.configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO, "HGF148-0001");
                // Each pair is a marker byte and its text value. The first test expects markers 23
                // and 24 to show as the apparent power range (100VA to 500VA), and 25 and 26 as
                // the active power range (80W to 450W).
                foreach (var par in new[] { (9, "2"), (11, "1000"), (12, "2000"), (14, "0.005"), (6, "3"), (7, "25"), (8, "0.1"), (17, "3"), (19, "200"), (20, "240"),
                    (23, "100"), (24, "500"), (25, "80"), (26, "450") })
                    resultado.configuracao.configuracao.Add(new Cmarcador_e_valor((byte)par.Item1, par.Item2));
            }
            string arquivo = Ambiente.Arquivo("Resultados/" + nome + ".json");
            Utils.Salva_Resultado_Final_Json(resultado, arquivo);
            return arquivo;
        }

        /// <summary>
        /// Returns the program's exit code and the text it wrote to the pipe. The text is null if
        /// nothing arrived within ten seconds after the process exits.
        /// </summary>
        static (int saida, string pipe) Exporta(string json, string pdf)
        {
            string nome = "ExportarResultados" + Path.GetFileNameWithoutExtension(pdf);
            // The server is created before the process starts, because the child connects to a
            // pipe named after the PDF file without its extension.
            using (NamedPipeServerStream pipe = new NamedPipeServerStream(nome, PipeDirection.In, 1, PipeTransmissionMode.Byte))
            {
                string recebido = null;
                // The connection and the read run on a background task, so the test thread can
                // start the process and wait for it at the same time. One Read of up to 512 bytes
                // is taken as the whole reply.
                Task espera = Task.Run(() =>
                {
                    pipe.WaitForConnection();
                    byte[] buffer = new byte[512];
                    recebido = Encoding.UTF8.GetString(buffer, 0, pipe.Read(buffer, 0, buffer.Length));
                });
                // The three parts go in one quoted argument, separated by semicolons, so paths
                // with spaces stay together.
                ProcessStartInfo inicio = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExportarResultados.exe"), "\"PDF;" + json + ";" + pdf + "\"");
                inicio.UseShellExecute = false;
                Process processo = Process.Start(inicio);
                // The test fails if the program runs longer than 60 seconds.
                Assert.True(processo.WaitForExit(60000));
                espera.Wait(10000);
                return (processo.ExitCode, recebido);
            }
        }

        /// <summary>
        /// Builds one entry each for the hp, gb and tf sections. The ordering values passed in go
        /// to markers 7, 14 and 19, and every other field is fixed.
        /// </summary>
        static object[] campos_hp_gb_tf(string ordem_hp, string ordem_gb, string tf)
        {
            return new object[] { 1, (byte)'8', 2, "HGF-T1", 3, "13/12/2026 10:00:00", 4, "REPROVADO", 5, "GER_x", 7, ordem_hp, 8, "1", 9, "1_REP-IMAX", 11, "1_1500", 12, "1_0.009",
                14, ordem_gb, 15, "1", 16, "1_APROVADO", 17, "1_25", 18, "1_0.05", 19, tf, 20, "APROVADO", 21, "220", 22, "1.2" };
        }

        [Fact]
        public void Main_grava_o_PDF_do_resultado_e_responde_no_pipe()
        {
            string json = Resultado("pdf_config", true, campos_hp_gb_tf("1", "2", "3"));
            string pdf = Ambiente.Arquivo("PDF/pdf_config.pdf");
            var (saida, pipe) = Exporta(json, pdf);
            Assert.Equal(0, saida);
            // The reply equals the pipe name itself: "ExportarResultados" followed by
            // "pdf_config".
            Assert.Equal("ExportarResultadospdf_config", pipe);
            Assert.StartsWith("%PDF", File.ReadAllText(pdf));
            Assert.Contains("Pot. ativa: 80W a 450W Pot. aparente: 100VA a 500VA", Texto(pdf));
        }

        static string Texto(string pdf)
        {
            // The "-" argument makes pdftotext write to standard output. Output is read to the end
            // before WaitForExit, so a full output buffer cannot block the child.
            Process texto = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string conteudo = texto.StandardOutput.ReadToEnd();
            texto.WaitForExit();
            return conteudo;
        }

        [Fact]
        public void Secoes_seguem_a_ordem_dos_marcadores_7_14_e_19()
        {
            // With ordering values 2, 3 and 1 for hp, gb and tf, the functional test should come
            // first, then hp, then gb.
            string json = Resultado("pdf_ordem", false, campos_hp_gb_tf("2", "3", "1"));
            string pdf = Ambiente.Arquivo("PDF/pdf_ordem.pdf");
            Assert.Equal(0, Exporta(json, pdf).saida);

            string conteudo = Texto(pdf);
            int tf = conteudo.IndexOf("Teste funcional"), hp = conteudo.IndexOf("Tensão suportável"), gb = conteudo.IndexOf("Continuidade de aterramento");
            Assert.True(tf >= 0 && tf < hp && hp < gb, conteudo);
            Assert.Contains("REP CORRENTE", conteudo);

            // sem configuração, medidas que passam da primeira página: a segunda repete a identificação
            List<object> campos = new List<object> { 1, (byte)'8', 3, "13/12/2026 10:00:00", 4, "APROVADO", 5, "PAINEL-40", 7, "1", 8, "40" };
            // Adds 40 measurements, each value prefixed with its index k; for k = 7 they are
            // "7_APROVADO", "7_1500" and "7_0.0005".
            for (int k = 1; k <= 40; k++) campos.AddRange(new object[] { 9, k + "_APROVADO", 11, k + "_1500", 12, k + "_0.0005" });
            pdf = Ambiente.Arquivo("PDF/PAINEL-40.pdf");
            Assert.Equal(0, Exporta(Resultado("PAINEL-40", false, campos.ToArray()), pdf).saida);
            // Splitting on "PAINEL-40" gives three pieces only when the name occurs twice.
            Assert.Equal(3, Texto(pdf).Split(new[] { "PAINEL-40" }, StringSplitOptions.None).Length);
        }

        [Fact]
        public void Resultado_ilegivel_e_recusado_sem_PDF_e_o_pipe_responde()
        {
            string json = Ambiente.Arquivo("Resultados/ilegivel.json", "isto não é JSON");
            string pdf = Ambiente.Arquivo("PDF/ilegivel.pdf");
            var (saida, pipe) = Exporta(json, pdf);
            // Exit code 1 marks the refusal, yet the pipe still gets its reply and no PDF exists
            // at the target path.
            Assert.Equal(1, saida);
            Assert.Equal("ExportarResultadosilegivel", pipe);
            Assert.False(File.Exists(pdf));
        }
    }
}
