/*
 * Tests for Ensaios_WIFI. ServidorFixture writes the config, users, test configuration and mask
 * files, picks a free loopback port for Form1's TCP server, opens the form and completes the
 * identification exchange as tester HGF-T1. xUnit creates that fixture once and shares it across
 * every test in the class, so tests restore settings they change and expect one listed tester.
 * Some tests drive Form1 on the Ui thread and send result packets, then check Resultados, Temp,
 * PDF, the CSV and the log. Others call the parsing, configuration, CSV and SQL classes directly,
 * including a comparison of the Ensaios_WIFI and ExportarResultados result parsers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Ensaios_WIFI;
using Xunit;

namespace Testes
{
    /// <summary>
    /// O Form1 do Ensaios_WIFI com o servidor TCP em loopback e um testador HGF148 identificado.
    /// </summary>
    public class ServidorFixture : IDisposable
    {
        public Form1 form;
        public TestadorTeste testador;
        public int porta;

        public ServidorFixture()
        {
            // Binding to port 0 obtains a free port number; the listener is stopped so Form1's
            // server can bind it.
            TcpListener livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            // The server address and port come from here, and CSV output is written to
            // Sistema/resultados.csv.
            Ambiente.Arquivo("config_software.config", "<Configuracao><Servidor_IP>127.0.0.1</Servidor_IP><Servidor_Porta>" + porta +
                "</Servidor_Porta><CSV_Ativo>S</CSV_Ativo><CSV_Endereco>" + Ambiente.sistema + "</CSV_Endereco><CSV_Nome>resultados</CSV_Nome></Configuracao>");
            // Two users: 007 Maria (Padrao) and 008 Joao (Supervisor). Operator index 0 in the
            // tests is Maria.
            Ambiente.Arquivo("Usuarios.xml", "<Cadastro_Usuario><Usuario id=\"007\"><Nome>Maria</Nome><Informacao>turno A</Informacao><Senha>x</Senha><Acesso>Padrao</Acesso></Usuario>" +
                "<Usuario id=\"008\"><Nome>Joao</Nome><Informacao>turno B</Informacao><Senha>y</Senha><Acesso>Supervisor</Acesso></Usuario></Cadastro_Usuario>");
            // Its full path is written into the mask below, linking codes to this configuration.
            string ensaio = Ambiente.Arquivo("Ensaios/teste.json", "{\"dados_gerais\":[{\"Marcador\":7,\"Valor\":\"\"}],\"configuracao\":[" +
                "{\"Marcador\":3,\"Valor\":\"1\"},{\"Marcador\":5,\"Valor\":\"1\"},{\"Marcador\":11,\"Valor\":\"1000\"},{\"Marcador\":12,\"Valor\":\"2000\"},{\"Marcador\":14,\"Valor\":\"0.005\"}," +
                "{\"Marcador\":2,\"Valor\":\"2\"},{\"Marcador\":4,\"Valor\":\"1\"},{\"Marcador\":7,\"Valor\":\"25\"},{\"Marcador\":8,\"Valor\":\"0.1\"},{\"Marcador\":16,\"Valor\":\"\"}]}");
            // Codes of the form HGF148-???? use teste.json; "OUTRO-0001" matches no mask.
            Ambiente.Arquivo("Mascaras.xml", "<Mascara><associacao><mascara>HGF148-????</mascara><ensaio>" + ensaio + "</ensaio><descricao>teste</descricao></associacao></Mascara>");

            // The form, and with it the server, must exist before the client connects.
            Ui.Executa(() => { form = new Form1(); form.Show(); });
            testador = new TestadorTeste(porta);
            // Opens with a function 1 packet and waits for the server's function 2. It then
            // answers with a function 2 packet naming tester HGF-T1 and model HGF148, and waits
            // for function 1.
            testador.Envia(TestadorTeste.Pacote(1, new byte[0]));
            testador.RecebeFuncao(2);
            testador.Envia(TestadorTeste.Pacote(2, Encoding.ASCII.GetBytes("80HGF-T1;HGF148")));
            testador.RecebeFuncao(1);
        }

        /// <summary>
        /// Not marshalled; callers use it inside Ui.Executa.
        /// </summary>
        public ListView Lista() { return Ambiente.Campo<ListView>(form, "listViewEquipamentos"); }
        public string Status() { return Ui.Executa(() => Ambiente.Campo<ToolStripStatusLabel>(form, "toolStripStatusLabel").Text); }

        public void Dispose()
        {
            testador.Dispose();
            // Closes the client before the form that owns the server.
            Ui.Executa(() => form.Close());
        }
    }

    public class EnsaiosWIFITestes : IClassFixture<ServidorFixture>
    {
        ServidorFixture servidor;

        public EnsaiosWIFITestes(ServidorFixture _servidor) { servidor = _servidor; }

        [Fact]
        public void Form1_lista_o_testador_que_respondeu_o_pedido_de_informacao()
        {
            // Waits until the single row shows the tester named in the handshake.
            Assert.True(Ambiente.Espera(() => Ui.Executa(() => servidor.Lista().Items.Count == 1 && servidor.Lista().Items[0].SubItems[INFO_EQUIP.TESTADOR].Text == "HGF-T1")));
            string[] linha = Ui.Executa(() => servidor.Lista().Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
            Assert.Equal("127.0.0.1", linha[INFO_EQUIP.IP]);
            Assert.Equal("HGF148", linha[INFO_EQUIP.MODELO]);
            Assert.Contains("HGF-T1 - Informações carregadas", File.ReadAllText(Ambiente.Arquivo("Logs/Ensaios_WIFI/log.txt")));
        }

        [Fact]
        public void Pacote_com_CRC_errado_recebe_pedido_de_reenvio()
        {
            byte[] pacote = TestadorTeste.Pacote(1, new byte[0]);
            // With empty data, byte 3 is the CRC high byte, so flipping it breaks the CRC.
            pacote[3] ^= 0xFF;
            servidor.testador.Envia(pacote);
            // The server answers a bad CRC with function 12.
            Assert.Equal(12, servidor.testador.RecebeFuncao(12)[2]);
        }

        [Fact]
        public void Pedido_de_reenvio_repete_o_ultimo_pacote_enviado_ao_mesmo_testador()
        {
            // A second loopback address makes the server track a second tester instead of closing
            // the first connection.
            using (TestadorTeste outro = new TestadorTeste(servidor.porta, "127.0.0.2"))
            {
                outro.Envia(TestadorTeste.Pacote(1, new byte[0]));
                Assert.Equal(2, outro.Recebe()[2]);
                byte[] pacote = TestadorTeste.Pacote(1, new byte[0]);
                pacote[3] ^= 0xFF;
                // The first tester's bad packet makes the server send it a function 12.
                servidor.testador.Envia(pacote);
                servidor.testador.RecebeFuncao(12);
                // The resend request from the other tester must repeat the function 2 last sent to
                // that tester, not the 12 sent to the first.
                outro.Envia(TestadorTeste.Pacote(12, new byte[0]));
                Assert.Equal(2, outro.Recebe()[2]);
            }
            // o testador que saiu sai da lista: o pedido de informação seguinte falha na conexão fechada
            Assert.True(Ambiente.Espera(() => Ui.Executa(() => servidor.Lista().Items.Count == 1), 20000));
        }

        [Fact]
        public void CRC_MODBUS_e_validacao_do_pacote()
        {
            // Only the CRC methods are used, so no form or configuration is given.
            ControleTCP controle = new ControleTCP(null, null);
            Assert.Equal(0x4B37, controle.CalculaCRC(Encoding.ASCII.GetBytes("123456789"), 9));

            byte[] pacote = TestadorTeste.Pacote(3, Encoding.ASCII.GetBytes("\u0005GER_a;"));
            int tamanho = pacote.Length;
            // The data is 7 bytes, so the packet is 14. On success the length drops to 12, and
            // bytes 10 and 11 hold CR LF in place of the CRC.
            Assert.True(controle.ValidaCRC(pacote, ref tamanho));
            Assert.Equal(pacote.Length - 2, tamanho);
            Assert.Equal(new byte[] { 13, 10 }, pacote.Skip(tamanho - 2).Take(2).ToArray());

            pacote = TestadorTeste.Pacote(3, Encoding.ASCII.GetBytes("\u0005GER_a;"));
            // Changing a data byte after the CRC was computed must fail validation.
            pacote[4] = (byte)'X';
            tamanho = pacote.Length;
            Assert.False(controle.ValidaCRC(pacote, ref tamanho));
        }

        // Um ensaio do testador: a configuração recebida volta como resultado com a mesma descrição.
        byte[] Responde_configuracao(string hp_tensao, string veredito = "APROVADO")
        {
            // Waits for the configuration packet (function 6).
            byte[] configuracao = servidor.testador.RecebeFuncao(6);
            // Skips the 3-byte header and the last 4 bytes (CRC and CR LF), then splits into
            // entries that each start with a marker character. Bytes below 128 decode to the same
            // char, so p[0] can be compared to a marker.
            string[] pares = Encoding.UTF8.GetString(configuracao, 3, configuracao.Length - 7).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            string descricao = pares.First(p => p[0] == CONFIG_HGF.descricao).Substring(1);
            // Sends a function 3 result carrying the description from the configuration, so the
            // server can match it to the pending test. Only the HP voltage and the verdict vary
            // between calls.
            servidor.testador.Envia(TestadorTeste.Pacote(3, TestadorTeste.Campos(1, (byte)'8', 2, "HGF-T1", 3, "13/12/2026 10:00:00", 4, veredito, 5, descricao,
                7, "1", 8, "1", 9, "1_APROVADO", 11, hp_tensao, 12, "1_0.0005", 14, "2", 15, "1", 16, "1_APROVADO", 17, "1_25", 18, "1_0.05", 19, "0")));
            // The server confirms the result with function 3.
            Assert.Equal(3, servidor.testador.RecebeFuncao(3)[2]);
            return configuracao;
        }

        [Fact]
        public void Codigo_digitado_vira_configuracao_enviada_e_resultado_salvo_no_CSV()
        {
            Ambiente.Espera(() => Ui.Executa(() => servidor.Lista().Items.Count == 1));
            Ui.Executa(() =>
            {
                servidor.Lista().Items[0].Selected = true;
                // Index 0 selects Maria, whose name and id appear later in the CSV.
                Ambiente.Campo<ComboBox>(servidor.form, "comboBoxOperador").SelectedIndex = 0;
                Ambiente.Campo<TextBox>(servidor.form, "textBoxCodigo").Text = "HGF148-0001";
                Ambiente.Campo<Button>(servidor.form, "buttonIniciar").PerformClick();
            });
            byte[] configuracao = Responde_configuracao("1_1500");
            // Markers 11, 12 and 14 carry the values "1000", "2000" and "0.005" from teste.json.
            Assert.Contains("\u000b1000;\u000c2000;\u000e0.005;", Encoding.UTF8.GetString(configuracao));

            string arquivo = Ambiente.Arquivo("Resultados/HGF148-0001.json");
            // An empty Temp shows that the temporary configuration was removed after the result
            // was saved.
            Assert.True(Ambiente.Espera(() => File.Exists(arquivo) && Directory.GetFiles(Ambiente.Arquivo("Temp")).Length == 0));
            Resultado_Final resultado = Utils.Ler_Resultado_Final_Json(arquivo);
            Assert.Equal("HGF148-0001", resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO));
            Assert.Equal("Maria", resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.NOME_OPERADOR));
            Assert.True(Ambiente.Espera(() => Ui.Executa(() => Ambiente.Campo<DataGridView>(servidor.form, "dataGridViewResultados").Rows[0].Cells[2].Value as string == "HGF148-0001")));
            Assert.Equal("APROVADO " + System.Drawing.Color.Green, Ui.Executa(() => Veredito_na_lista()));

            string csv = Ambiente.Arquivo("resultados.csv");
            // The CSV line starts with the operator's name and id and the tester.
            Assert.True(Ambiente.Espera(() => File.Exists(csv) && File.ReadAllLines(csv).Last().StartsWith("Maria;007;HGF-T1;")));
            string[] cabecalho = File.ReadAllLines(csv)[0].Split(';');
            string[] linha = File.ReadAllLines(csv).Last().Split(';');
            // Every line has as many fields as the header; the missing HP2 value becomes an empty
            // field.
            Assert.Equal(cabecalho.Length, linha.Length);
            Assert.Equal("1_1500", linha[Array.IndexOf(cabecalho, "HP1 Tensao-V")]);
            Assert.Equal("1_0.05", linha[Array.IndexOf(cabecalho, "GB1 Resistencia-mOhms")]);
            Assert.Equal("", linha[Array.IndexOf(cabecalho, "HP2 Tensao-V")]);

            // o mesmo código de novo: o resultado anterior fica, o novo ganha "(1)"
            Ui.Executa(() =>
            {
                Ambiente.Campo<TextBox>(servidor.form, "textBoxCodigo").Text = "HGF148-0001";
                Ambiente.Campo<Button>(servidor.form, "buttonIniciar").PerformClick();
            });
            // The second run of the same code saves a failed verdict beside the first.
            Responde_configuracao("1_1600", "REPROVADO");
            Assert.True(Ambiente.Espera(() => File.Exists(Ambiente.Arquivo("Resultados/HGF148-0001(1).json"))));
            // The first file still holds the first run's voltage.
            Assert.Contains("1_1500", File.ReadAllText(arquivo));
            Assert.True(Ambiente.Espera(() => Ui.Executa(() => Veredito_na_lista() == "REPROVADO " + System.Drawing.Color.Red)));
        }

        [Fact]
        public void Detalhe_do_resultado_colore_cada_medida_do_TF_pelos_limites_da_configuracao()
        {
            // The configuration the server finds in Temp by the result's description "GER_fp".
            Ambiente.Arquivo("Temp/GER_fp.json", "{\"dados_gerais\":[{\"Marcador\":3,\"Valor\":\"PAINEL-FP\"}],\"configuracao\":[{\"Marcador\":17,\"Valor\":\"1\"}," +
                "{\"Marcador\":19,\"Valor\":\"200\"},{\"Marcador\":20,\"Valor\":\"240\"},{\"Marcador\":27,\"Valor\":\"0.8\"},{\"Marcador\":28,\"Valor\":\"1\"}]}");
            // The voltage 260 falls outside the configured limits and the power factor 0.9 inside
            // them, hence red and green below.
            servidor.testador.Envia(TestadorTeste.Pacote(3, TestadorTeste.Campos(1, (byte)'8', 4, "REPROVADO", 5, "GER_fp", 19, "1", 20, "REP-VMAX", 21, "260", 25, "0.9")));
            servidor.testador.RecebeFuncao(3);
            DataGridView grid = Ambiente.Campo<DataGridView>(servidor.form, "dataGridViewResultados");
            Assert.True(Ambiente.Espera(() => Ui.Executa(() => grid.Rows.Count > 0 && grid.Rows[0].Cells[2].Value as string == "PAINEL-FP")));

            // The private double-click handler is called directly for row 0, column 0.
            Ui.Executa(() => servidor.form.GetType().GetMethod("dataGridViewResultados_CellDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(servidor.form, new object[] { grid, new DataGridViewCellEventArgs(0, 0) }));
            GrupoApresentacaoHGF148_TF tf = null;
            // The TF group is looked up inside the panel of any open FormApresentaResultado.
            Assert.True(Ambiente.Espera(() => (tf = Ui.Executa(() => Application.OpenForms.OfType<FormApresentaResultado>().SelectMany(f => Ambiente.Campo<Panel>(f, "panel").Controls.OfType<GrupoApresentacaoHGF148_TF>()).FirstOrDefault())) != null));
            Ui.Executa(() =>
            {
                Assert.Equal(System.Drawing.Color.Red, Ambiente.Campo<RichTextBox>(tf, "richTextBoxVRESULTADO").ForeColor);
                Assert.Equal(System.Drawing.Color.Green, Ambiente.Campo<RichTextBox>(tf, "richTextBoxFPRESULTADO").ForeColor);
                tf.FindForm().Close();
            });
        }

        // A coluna "Ensaio" do testador: o veredito do último resultado e a sua cor.
        string Veredito_na_lista()
        {
            ListViewItem.ListViewSubItem ensaio = servidor.Lista().Items[0].SubItems[INFO_EQUIP.ENSAIO];
            return ensaio.Text + " " + ensaio.ForeColor;
        }

        [Fact]
        public void Codigo_sem_mascara_codigo_vazio_e_modelo_sem_configuracao_sao_recusados()
        {
            // Each refusal sets its own status code, and none leaves a file in Temp.
            Assert.False(Ui.Executa(() => servidor.form.inicia_ensaio("HGF148", "HGF-T1", "OUTRO-0001")));
            Assert.StartsWith("WarF104", servidor.Status());
            Assert.False(Ui.Executa(() => servidor.form.inicia_ensaio("HGF148", "HGF-T1", "")));
            Assert.StartsWith("WarF102", servidor.Status());
            Assert.False(Ui.Executa(() => servidor.form.inicia_ensaio("Desconhecido", "HGF-T1", "HGF148-0001")));
            Assert.StartsWith("WarF103", servidor.Status());
            Assert.Empty(Directory.GetFiles(Ambiente.Arquivo("Temp")));
        }

        [Fact]
        public void Descricao_com_caminho_nao_busca_configuracao_e_fica_na_pasta_de_resultados()
        {
            // The description below contains a path, so this file must be left unused.
            string temporario = Ambiente.Arquivo("Temp/GER_caminho.json", "{\"dados_gerais\":[],\"configuracao\":[]}");
            servidor.testador.Envia(TestadorTeste.Pacote(3, TestadorTeste.Campos(1, (byte)'8', 4, "APROVADO", 5, "x\\GER_caminho", 8, "0")));
            servidor.testador.RecebeFuncao(3);
            string arquivo = Ambiente.Arquivo("Resultados/GER_caminho.json");
            Assert.True(Ambiente.Espera(() => File.Exists(arquivo)));
            Assert.Null(Utils.Ler_Resultado_Final_Json(arquivo).configuracao);
            Assert.True(File.Exists(temporario));
            File.Delete(temporario);
        }

        [Fact]
        public void Resultado_sem_configuracao_com_local_padrao_marcado_vira_PDF()
        {
            // The finally block unchecks the option so later results do not produce PDFs.
            Ui.Executa(() => servidor.form.resultadosLocalPadraoToolStripMenuItem.Checked = true);
            try
            {
                servidor.testador.Envia(TestadorTeste.Pacote(3, TestadorTeste.Campos(1, (byte)'8', 2, "HGF-T1", 4, "APROVADO", 5, "PAINEL-7", 7, "1", 8, "1",
                    9, "1_APROVADO", 11, "1_1500", 12, "1_0.0005", 19, "0")));
                servidor.testador.RecebeFuncao(3);
                // Waits up to 30 s for the log line written when ExportarResultados exits; only
                // then is the PDF checked.
                Assert.True(Ambiente.Espera(() => File.ReadAllText(Ambiente.Arquivo("Logs/Ensaios_WIFI/log.txt")).Contains("Programa fechado: ExportarResultadosPAINEL-7"), 30000));
                Assert.StartsWith("%PDF", File.ReadAllText(Ambiente.Arquivo("PDF/PAINEL-7.pdf")));
            }
            finally
            {
                Ui.Executa(() => servidor.form.resultadosLocalPadraoToolStripMenuItem.Checked = false);
            }
        }

        [Fact]
        public void Leitor_de_usuarios_da_os_usuarios_em_ordem_e_null_depois_do_ultimo()
        {
            // Index 0 is the first Usuario element. Each entry comes back as id, name and info;
            // past the end the result is null.
            Carquivo_usuario usuarios = new Carquivo_usuario(servidor.form);
            Assert.Equal(new[] { "007", "Maria", "turno A" }, usuarios.buscar_usuario_posicao("Usuario", 0));
            Assert.Equal(new[] { "008", "Joao", "turno B" }, usuarios.buscar_usuario_posicao("Usuario", 1));
            Assert.Null(usuarios.buscar_usuario_posicao("Usuario", 2));
        }

        [Fact]
        public void Configuracao_de_ensaio_le_o_k_esimo_valor_e_null_sem_o_teste()
        {
            Configuracao_ensaio configuracao = new Configuracao_ensaio();
            // With no configuration, all three lookups give null.
            Assert.Null(configuracao.busca_ensaios_HP());
            Assert.Null(configuracao.busca_ensaios_GB());
            Assert.Null(configuracao.busca_ensaios_TF());
            // The second run of markers 11, 12 and 14 becomes the second HP entry.
            foreach (var par in new[] { (9, "2"), (11, "1000"), (12, "2000"), (14, "0.005"), (11, "1200"), (12, "2500"), (14, "0.003"),
                (6, "3"), (7, "25"), (8, "0.1"), (17, "0"), (19, "200"), (28, "1") })
                configuracao.configuracao.Add(new Cmarcador_e_valor((byte)par.Item1, par.Item2));
            configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO, "ABC");

            string arquivo = Ambiente.Arquivo("Temp/config.json");
            // Round-tripping through JSON makes the assertions cover the saved form as well.
            Utils.Salva_ConfigEnsaio_Json(configuracao, arquivo);
            configuracao = Utils.Ler_ConfigEnsaio_Json(arquivo);
            File.Delete(arquivo);

            Assert.Equal("ABC", configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO));
            // A field never set reads back as "".
            Assert.Equal("", configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.OBSERVACAO));
            HGF_Configuracao_HP hp = configuracao.busca_ensaios_HP();
            Assert.Equal("2", hp.tempo);
            Assert.Equal(2, hp.valores.Length);
            Assert.Equal(new[] { "n_1200", "n_2500", "n_0.003" }, new[] { hp.valores[1].vmin, hp.valores[1].vmax, hp.valores[1].ifalha });
            HGF_Configuracao_GB gb = configuracao.busca_ensaios_GB();
            Assert.Equal(new[] { "3", "25", "0.1" }, new[] { gb.tempo, gb.valores[0].i, gb.valores[0].r });
            // TF stays null while its enable marker is "0".
            Assert.Null(configuracao.busca_ensaios_TF());

            configuracao.altera_valor_configuracao(CONFIG_HGF.tf_habilitado, "3");
            // Once enabled, TF is built from markers 19 and 28; vmax reads as "".
            HGF_Configuracao_TF tf = configuracao.busca_ensaios_TF();
            Assert.Equal(new[] { "200", "1", "" }, new[] { tf.vmin, tf.fpmax, tf.vmax });
        }

        [Fact]
        public void Pacote_de_resultado_da_os_mesmos_campos_nos_dois_Resultado_Final()
        {
            // Built as the server hands it on after ValidaCRC. Markers 9 and 11 repeat with "1_"
            // and "2_" prefixes, and marker 2 carries 26 letters.
            byte[] pacote = TestadorTeste.Recebido(3, TestadorTeste.Campos(1, (byte)'8', 5, "GER_abc", 8, "2", 9, "1_APROVADO", 11, "1_1500", 9, "2_REPROVADO",
                11, "2_900", 12, "2_0.002", 15, "1", 17, "1_25", 18, "1_0.05", 16, "1_APROVADO", 19, "3", 20, "REP-VMAX", 21, "250", 2, "ABCDEFGHIJKLMNOPQRSTUVWXYZ"));
            Resultado_Final wifi = new Resultado_Final();
            wifi.extrair_resultado(pacote);
            ExportarResultados.Resultado_Final exportar = new ExportarResultados.Resultado_Final();
            exportar.extrair_resultado(pacote);

            Assert.Equal(wifi.resultado.Select(p => p.Marcador + "=" + p.Valor), exportar.resultado.Select(p => p.Marcador + "=" + p.Valor));
            Assert.Equal("HGF148", wifi.busca_valor_por_marcador_resultado(1));
            // ExportarResultados keeps only the first 21 characters.
            Assert.Equal("ABCDEFGHIJKLMNOPQRSTU", exportar.busca_valor_por_marcador(2));
            HGF_Resultado_HP[] hp = wifi.hgf_hp_busca_resultados();
            // Entries are filled in order of appearance, not by prefix: the only marker 12 value,
            // "2_0.002", lands in hp[0], and hp[1].i stays null.
            Assert.Equal(new[] { "2_900", null, "2_REPROVADO" }, new[] { hp[1].v, hp[1].i, hp[1].resultado });
            Assert.Equal("2_0.002", hp[0].i);
            Assert.Equal("1_0.05", exportar.hgf_gb_busca_resultados()[0].r);
            Assert.Equal("REP-VMAX", exportar.hgf_tf_busca_resultados().resultado);

            // An empty result clears the list and yields empty summaries instead of throwing.
            wifi.extrair_resultado(TestadorTeste.Recebido(3, new byte[0]));
            Assert.Null(wifi.resultado);
            Assert.Equal("", wifi.busca_testes_reprovados());
            exportar.extrair_resultado(TestadorTeste.Recebido(3, new byte[0]));
            Assert.Equal("", exportar.busca_testes_reprovados());
            Assert.Equal("", exportar.hgf_busca_resultado_completo().descricao);
        }

        [Fact]
        public void Comando_SQL_leva_os_valores_na_ordem_das_colunas_do_CSV()
        {
            // Forty-four distinct values let each parameter be matched to its CSV column.
            string[] linha = Enumerable.Range(0, 44).Select(i => "v" + i).ToArray();
            string caminho_csv = Ambiente.Arquivo("Temp/ordem");
            Directory.CreateDirectory(caminho_csv);
            Carquivo_configuracao configuracao = servidor.form.arquivo_Configuracao;
            string endereco = configuracao.CSV_Endereco, nome = configuracao.CSV_Nome;
            configuracao.CSV_Endereco = caminho_csv;
            configuracao.CSV_Nome = "ordem";
            configuracao.SQL_Tabela = "Resultados";
            try
            {
                // Writing first creates ordem.csv with its header, which is then compared to the
                // command.
                new Cresultado_CSV(servidor.form).grava_resultado(linha);
                SqlCommand comando = new Cresultado_SQL(servidor.form).monta_comando_sql(linha);
                string[] cabecalho = File.ReadAllLines(Path.Combine(caminho_csv, "ordem.csv"))[0].Split(';');
                Assert.Equal(cabecalho.Length, comando.Parameters.Count);
                for (int i = 0; i < cabecalho.Length; i++)
                {
                    // Header names map to parameter names with spaces and hyphens turned into
                    // underscores, compared case-insensitively; "HP1 Tensao-V" becomes
                    // "@HP1_Tensao_V".
                    Assert.Equal("@" + cabecalho[i].Replace(' ', '_').Replace('-', '_'), comando.Parameters[i].ParameterName, StringComparer.OrdinalIgnoreCase);
                    Assert.Equal(linha[i], comando.Parameters[i].Value);
                }
                Assert.StartsWith("INSERT INTO Resultados(", comando.CommandText);
            }
            finally
            {
                configuracao.CSV_Endereco = endereco;
                configuracao.CSV_Nome = nome;
            }

            // autenticação do Windows: o servidor na porta SQL (não há SQL Server aqui; a conexão falha depois)
            TcpListener sql = new TcpListener(IPAddress.Loopback, 0);
            sql.Start();
            configuracao.SQL_Servior = "127.0.0.1";
            configuracao.SQL_Porta = ((IPEndPoint)sql.LocalEndpoint).Port.ToString();
            // Run on a task because the connection attempt blocks until the listener reacts.
            Task<bool> conexao = Task.Run(() => new Cresultado_SQL(servidor.form).conectar_usuario_windows());
            Assert.True(Ambiente.Espera(() => sql.Pending(), 10000));
            sql.AcceptTcpClient().Close();
            Assert.False(conexao.Result);
            sql.Stop();
        }

        [Fact]
        public void CSV_em_pasta_que_nao_existe_registra_o_erro_sem_excecao()
        {
            Carquivo_configuracao configuracao = servidor.form.arquivo_Configuracao;
            string endereco = configuracao.CSV_Endereco;
            configuracao.CSV_Endereco = Path.Combine(Ambiente.raiz, "nao_existe");
            try
            {
                // The missing folder is logged as ErroRC03 and no exception escapes.
                new Cresultado_CSV(servidor.form).grava_resultado(new[] { "a", "b" });
            }
            finally
            {
                configuracao.CSV_Endereco = endereco;
            }
            Assert.Contains("ErroRC03", File.ReadAllText(Ambiente.Arquivo("Logs/Ensaios_WIFI/log.txt")));

            string travado = Ambiente.Arquivo("travado.csv", "aberto em outro programa");
            // An exclusive lock makes valida_arquivo fail and log ErroRC04.
            using (new FileStream(travado, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                Assert.False(new Cresultado_CSV(servidor.form).valida_arquivo(Ambiente.sistema, "travado"));
            Assert.Contains("ErroRC04", File.ReadAllText(Ambiente.Arquivo("Logs/Ensaios_WIFI/log.txt")));
        }
    }
}
