/*
 * Main window of the tester program. On load it builds the paths under ..\Sistema\ and creates the
 * working folders, then reads the configuration, the mask file and the operator list, and starts
 * the TCP control on the configured IP and port. Starting a test runs from the typed code through
 * the mask to a test file, fills in the operator and the code, saves a temporary copy and sends it
 * to the selected tester. A successful start keeps its arguments in Program fields so
 * teste_continuo can resend them. Methods called from TCP threads go back to the UI thread with
 * BeginInvoke until programa_ativo is cleared on closing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Tela principal: inicia o servidor TCP dos testadores, lista os testadores conectados, envia o
    /// ensaio do código digitado e mostra os resultados recebidos.
    /// </summary>
    public partial class Form1 : Form
    {
        public Carquivo_configuracao arquivo_Configuracao;
        /// <summary>
        /// Set true in the constructor and false in FormClosing. The cross-thread methods check it
        /// before BeginInvoke, so calls that arrive from TCP threads while the form closes are
        /// dropped instead of being posted to a form whose handle may already be gone.
        /// </summary>
        public bool programa_ativo;

        private ControleTCP controle;
        private Mascara mascara;
        /// <summary>
        /// Each entry is the array from buscar_usuario_posicao and sits at the same index as its
        /// comboBoxOperador item. Index 0 is used as the operator code and index 1 as the name.
        /// </summary>
        private List<string[]> operadores = new List<string[]>();
        /// <summary>
        /// Static, so every log write is serialized, whether it comes from the UI thread or from a
        /// TCP thread.
        /// </summary>
        private static readonly object trava_log = new object();

        public Form1()
        {
            InitializeComponent();
            programa_ativo = true;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // These are relative paths, so they resolve against the current working directory and
            // need a Sistema folder beside it.
            Program.diretorio_config = "..\\Sistema\\";
            Program.arquivo_config_software = Program.diretorio_config + Program.nomeArquivoConfiguracao;
            Program.arquivo_cadastro_usuario = Program.diretorio_config + "Usuarios.xml";
            Program.arquivo_mascaras = Program.diretorio_config + "Mascaras.xml";
            Program.diretorio_config_ensaio_temporario = Program.diretorio_config + "Temp";
            Program.diretorio_resultados_de_ensaios = Program.diretorio_config + "Resultados";
            Program.diretorio_resultados_PDF = Program.diretorio_config + "PDF";
            // The log folder is created before the first debug call, so the first message can be
            // appended. Any failure to append is swallowed inside debug.
            Directory.CreateDirectory(Path.GetDirectoryName(Program.arquivoLog));
            Directory.CreateDirectory(Program.diretorio_config_ensaio_temporario);
            Directory.CreateDirectory(Program.diretorio_resultados_de_ensaios);
            Directory.CreateDirectory(Program.diretorio_resultados_PDF);
            debug("Programa iniciado", 'd');

            arquivo_Configuracao = new Carquivo_configuracao();
            // The configuration must be read before the TCP server is started below, which uses
            // Servidor_IP and Servidor_Porta.
            arquivo_Configuracao.ler(Program.arquivo_config_software, this);

            mascara = new Mascara(this);
            if (mascara.iniciaArquivoMascara()) mascara.abrir(Program.arquivo_mascaras);

            atualiza_operadores();

            controle = new ControleTCP(this, listViewEquipamentos);
            IPAddress ip;
            // When the IP text does not parse, controle still exists but is not connected.
            // StopServer on closing and inicia_ensaio still find a non-null object.
            if (IPAddress.TryParse(arquivo_Configuracao.Servidor_IP, out ip)) controle.conectar(ip, arquivo_Configuracao.Servidor_Porta);
            else mensagem_status("ErroF101: IP do servidor inválido - " + arquivo_Configuracao.Servidor_IP);
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The flags are cleared before the server stops. A result delivered during shutdown
            // then neither posts to the UI nor relaunches a continuous test.
            programa_ativo = false;
            Program.TESTE_CONTINUO = false;
            if (controle != null) controle.StopServer();
            debug("Programa finalizado", 'd');
        }

        // Mensagem na barra de status; as threads TCP passam pela thread da tela.
        public void mensagem_status(string msg)
        {
            if (InvokeRequired)
            {
                if (programa_ativo) BeginInvoke(new Action(() => mensagem_status(msg)));
                return;
            }
            toolStripStatusLabel.Text = msg;
        }

        // Linha datada no log: tipo 'd' (debug), 'w' (aviso) ou 'e' (erro).
        public void debug(string msg, char tipo)
        {
            lock (trava_log)
            {
                try
                {
                    File.AppendAllText(Program.arquivoLog, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " [" + tipo + "] " + msg + Environment.NewLine);
                }
                catch (Exception) { }
            }
        }

        public void addResultadoGridview(Resultado_Final resultado)
        {
            if (InvokeRequired)
            {
                if (programa_ativo) BeginInvoke(new Action(() => addResultadoGridview(resultado)));
                return;
            }
            // A result that carries the configuration sent by inicia_ensaio shows the typed code.
            // Any other result falls back to hgf_descricao.
            string identificacao = resultado.configuracao != null ? resultado.configuracao.busca_valor_por_marcador_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO) : resultado.hgf_descricao();
            string final = resultado.busca_valor_por_marcador_resultado(Marcador_Resultado_HGF.RESULTADO_FINAL);
            // New rows go in at index 0, so the newest result is on top. The columns are date,
            // serial number, identification, final result and test types, which is why the final
            // result is Cells[3].
            dataGridViewResultados.Rows.Insert(0, resultado.busca_valor_por_marcador_resultado(Marcador_Resultado_HGF.DATA),
                resultado.busca_valor_por_marcador_resultado(Marcador_Resultado_Padrao.NUMERO_SERIE), identificacao, final, resultado.busca_tipos_ensaios_realizados());
            // The whole result object is kept on the row so a double-click can open it in
            // FormApresentaResultado.
            dataGridViewResultados.Rows[0].Tag = resultado;
            // Only the exact text "APROVADO" is shown in green. Anything else, including an empty
            // value, is shown in red.
            dataGridViewResultados.Rows[0].Cells[3].Style.ForeColor = final == "APROVADO" ? Color.Green : Color.Red;
            // Removes rows from the bottom, which are the oldest. For example, with a limit of
            // 100, inserting the 101st row removes the last row.
            while (dataGridViewResultados.Rows.Count > Program.QUANT_LINHA_GRIDVIEW_RESULTADOS)
                dataGridViewResultados.Rows.RemoveAt(dataGridViewResultados.Rows.Count - 1);
        }

        private void dataGridViewResultados_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking the column header gives RowIndex -1, which has no result to show.
            if (e.RowIndex < 0) return;
            new FormApresentaResultado(this, (Resultado_Final)dataGridViewResultados.Rows[e.RowIndex].Tag).Show(this);
        }

        // Chamado depois de cada resultado: repete o último ensaio enquanto o teste contínuo estiver marcado.
        public void teste_continuo()
        {
            if (InvokeRequired)
            {
                if (programa_ativo) BeginInvoke(new Action(teste_continuo));
                return;
            }
            // Resends with the model, tester and code saved by the last successful
            // buttonIniciar_Click. The loop stops once TESTE_CONTINUO is cleared by unchecking the
            // box or by closing the form.
            if (Program.TESTE_CONTINUO)
                inicia_ensaio(Program.MODELO_TESTE_CONTINUO, Program.CODIGO_EQUIPAMENTO_TESTE_CONTINUO, Program.CODIGO_DIGITADO_TESTE_CONTINUO);
        }

        private void buttonIniciar_Click(object sender, EventArgs e)
        {
            if (listViewEquipamentos.SelectedItems.Count == 0)
            {
                mensagem_status("WarF101: selecione um testador na lista");
                return;
            }
            // Only the first selected tester is used.
            ListViewItem item = listViewEquipamentos.SelectedItems[0];
            string modelo = item.SubItems[INFO_EQUIP.MODELO].Text;
            string testador = item.SubItems[INFO_EQUIP.TESTADOR].Text;
            string codigo = textBoxCodigo.Text.Trim();
            // The continuous-test values are saved and the code box is cleared only when the send
            // succeeds. After a failure the operator can retry with the same text.
            if (inicia_ensaio(modelo, testador, codigo))
            {
                // The checkbox is read only at start. Checking it later does not start a loop, but
                // unchecking it stops one through CheckedChanged.
                Program.TESTE_CONTINUO = checkBoxTesteContinuo.Checked;
                Program.MODELO_TESTE_CONTINUO = modelo;
                Program.CODIGO_EQUIPAMENTO_TESTE_CONTINUO = testador;
                Program.CODIGO_DIGITADO_TESTE_CONTINUO = codigo;
                textBoxCodigo.Clear();
            }
        }

        private void checkBoxTesteContinuo_CheckedChanged(object sender, EventArgs e)
        {
            if (!checkBoxTesteContinuo.Checked) Program.TESTE_CONTINUO = false;
        }

        /// <summary>
        /// Código digitado -> máscara -> arquivo de ensaio; preenche os dados gerais, grava a cópia
        /// temporária com a descrição "GER_..." (que volta no resultado) e envia ao testador.
        /// </summary>
        public bool inicia_ensaio(string modelo, string testador, string codigo)
        {
            string msg;
            if (string.IsNullOrEmpty(codigo))
            {
                mensagem_status("WarF102: digite o código do produto");
                return false;
            }
            // Models for which Converte_Nome_Em_Codigo_Equipamento returns 0 are refused before
            // any mask lookup.
            if (Utils.Converte_Nome_Em_Codigo_Equipamento(modelo) == 0)
            {
                mensagem_status("WarF103: o modelo " + modelo + " não recebe configuração de ensaio");
                return false;
            }
            // The length passed leaves out a leading apostrophe, so "'1234" and "1234" both give
            // 4. The empty check above makes codigo[0] safe. Of the returned array, [0] is the
            // test file path, [1] appears in the status message and [2] is stored as MASCARA.
            string[] associacao = mascara.analisaIDstr(codigo, codigo[0] == '\'' ? codigo.Length - 1 : codigo.Length);
            if (associacao == null)
            {
                msg = "WarF104: nenhuma máscara para o código " + codigo;
                mensagem_status(msg);
                debug(msg, 'w');
                return false;
            }
            try
            {
                Configuracao_ensaio configuracao = Utils.Ler_ConfigEnsaio_Json(associacao[0]);
                if (configuracao == null)
                {
                    msg = "WarF105: arquivo de ensaio não encontrado - " + associacao[0];
                    mensagem_status(msg);
                    debug(msg, 'w');
                    return false;
                }
                // With no operator selected, code and name are empty strings and the test is still
                // sent.
                string[] operador = comboBoxOperador.SelectedIndex >= 0 ? operadores[comboBoxOperador.SelectedIndex] : new string[3] { "", "", "" };
                configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_OPERADOR, operador[0]);
                configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.NOME_OPERADOR, operador[1]);
                configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.CODIGO_DIGITADO, codigo);
                configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.ENDERECO_ARQUIVO, associacao[0]);
                configuracao.altera_valor_dados_gerais(CONFIG_DADOS_GERAIS.MASCARA, associacao[2]);

                // The random description names both the test and the temporary file, for example
                // Temp\GER_ followed by 10 random characters and .json.
                string descricao = "GER_" + Utils.GeraStringAleatoria(10);
                configuracao.altera_valor_configuracao(CONFIG_HGF.descricao, descricao);
                string arquivo = Program.diretorio_config_ensaio_temporario + "\\" + descricao + ".json";
                Utils.Salva_ConfigEnsaio_Json(configuracao, arquivo);

                // The order here is name then code, the reverse of the operador array.
                controle.dados_usuario = new string[2] { operador[1], operador[0] };
                // The configuration object is sent, not the file. When the send fails, the
                // temporary file is deleted so Temp keeps only the copies of tests that were sent.
                if (!controle.envia_configuracao_equipamento_ensaiar(configuracao.configuracao, testador))
                {
                    File.Delete(arquivo);
                    mensagem_status("WarF106: testador não conectado - " + testador);
                    return false;
                }
                msg = testador + ": ensaio enviado - " + codigo + " (" + associacao[1] + ") " + descricao;
                mensagem_status(msg);
                debug(msg, 'd');
                return true;
            }
            catch (Exception ex)
            {
                msg = "ErroF102: ensaio não enviado - " + ex.Message;
                mensagem_status(msg);
                debug(msg, 'e');
                return false;
            }
        }

        // Operadores: os usuários cadastrados no APP_configuracoes, relidos a cada abertura da lista.
        private void atualiza_operadores()
        {
            // The selected operator's code is remembered before the lists are cleared. After the
            // reload it is reselected by code even if its position changed, and nothing is
            // selected if it is gone.
            string selecionado = comboBoxOperador.SelectedIndex >= 0 ? operadores[comboBoxOperador.SelectedIndex][0] : null;
            Carquivo_usuario arquivo_usuario = new Carquivo_usuario(this);
            operadores.Clear();
            comboBoxOperador.Items.Clear();
            string[] usuario;
            // Reads positions 0, 1, 2… until buscar_usuario_posicao returns null, so i stays the
            // index of both the list entry and the combo item.
            for (int i = 0; (usuario = arquivo_usuario.buscar_usuario_posicao("Usuario", i)) != null; i++)
            {
                operadores.Add(usuario);
                comboBoxOperador.Items.Add(usuario[0] + " - " + usuario[1]);
                if (usuario[0] == selecionado) comboBoxOperador.SelectedIndex = i;
            }
        }

        private void comboBoxOperador_DropDown(object sender, EventArgs e)
        {
            // Reloading on every drop-down makes users added in FormUsuario appear without a
            // restart.
            atualiza_operadores();
        }

        private void usuariosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new FormUsuario(this).Show(this);
        }

        private void sairToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
