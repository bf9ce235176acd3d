/*
 * Holds a user record, the mask table that links scanned equipment codes to test files, a static
 * table of byte indexes, and the entry point. Mascara is used in sequence: iniciaArquivoMascara
 * makes sure the file named by Program.arquivo_mascaras exists, abrir loads its XML into three
 * parallel lists and sets carregada, gravar writes the lists back, and the analisa methods match a
 * code against the masks only while carregada is true. Program's static fields are paths, limits
 * and flags shared across the application. Main fixes the culture and then runs Form1 until it
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Text.Json;
using System.Windows.Forms;
using System.Xml;


namespace Ensaios_WIFI
{
    /// <summary>
    /// Plain record whose constructor sets all four fields to empty strings, so none starts null.
    /// </summary>
    public class Usuario
    {
        public string codigo;
        public string nome;
        public string info;
        public string acesso;

        public Usuario()
        {
            codigo = "";
            nome = "";
            info = "";
            acesso = "";
        }

    }

    /// <summary>
    /// The three lists are parallel: index i in listaMascaras, listaArquivos and listaDescricao
    /// describes the same association.
    /// </summary>
    public class Mascara
    {
        public bool carregada;
        public List<string> listaMascaras = new List<string>();
        public List<string> listaArquivos = new List<string>();
        public List<string> listaDescricao = new List<string>();
        public string arquivo;
        private Form1 form;    // viabilizar programa sem tela, quando passado null

        public Mascara(Form1 _form = null)
        {
            carregada = false;
            arquivo = "";
            form = _form;
        }

        /// <summary>
        /// Creates an empty file only when none exists and writes no XML root into it, so a later
        /// abrir on that file fails to load and leaves carregada false.
        /// </summary>
        public bool iniciaArquivoMascara()
        {          
            if (!File.Exists(Program.arquivo_mascaras))  
            {
                try
                {
                    using (FileStream fs = File.Create(Program.arquivo_mascaras)) { }  // operacao cria e já fecha logo em seguida
                }
                catch (Exception ex)
                {
                    // Without a form the failure is not reported; the caller sees only false.
                    if (form == null)
                        return false;
                    string msg = "ErroMS01: sem permissão para criar o arquivo de mascara. " + ex.Message;
                    form.mensagem_status(msg);
                    form.debug(msg, 'e');

                    return false;
                }              
            }
            return true;
        }

        public void abrir(string caminho)
        {

            // The path is stored before loading, so even when loading fails a later gravar()
            // writes to this path.
            arquivo = caminho;

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(arquivo);
                // The number of associacao nodes bounds the loop; the i-th mascara, ensaio and
                // descricao are each read with "" as the fallback argument.
                int limite = doc.SelectNodes("Mascara/associacao").Count;
                // The lists are cleared only after Load succeeds, so a file that cannot be parsed
                // keeps the old entries. carregada still becomes false, though, and the analisa
                // methods then return null.
                listaArquivos.Clear();
                listaMascaras.Clear();
                listaDescricao.Clear();
                for (int i = 0; i < limite; i++)
                {
                    listaMascaras.Add(Utils.XMLextraiString(doc, "Mascara/associacao/mascara", i, ""));
                    listaArquivos.Add(Utils.XMLextraiString(doc, "Mascara/associacao/ensaio", i, ""));
                    listaDescricao.Add(Utils.XMLextraiString(doc, "Mascara/associacao/descricao", i, ""));
                }
                carregada = true;
            }
            catch (Exception ex)
            {
                carregada = false;
                if (form != null)
                {
                    string msg = "WarMS01: o arquivo de máscara não pode ser lido - " + ex.Message;
                    form.mensagem_status(msg);
                    form.debug(msg, 'w');
                }
            }
        }

        public void gravar(string caminho)
        {
            // Replaces the stored path, so later calls to gravar() and abrir's callers work on the
            // new file.
            arquivo = caminho;
            gravar();
        }

        public void gravar() // grava mascaras       
        {
            try
            {
                using (XmlWriter writer = XmlWriter.Create(arquivo))
                {
                    // cria cabeçalho do XML
                    writer.WriteStartDocument();
                    //
                    writer.WriteStartElement("Mascara");

                    // Writes one associacao element per mask in the same layout abrir reads.
                    // listaArquivos and listaDescricao must have at least as many items as
                    // listaMascaras.
                    for (int i = 0; i < listaMascaras.Count; i++)
                    {
                        writer.WriteStartElement("associacao");
                        writer.WriteElementString("mascara", listaMascaras[i]);
                        writer.WriteElementString("ensaio", listaArquivos[i]);
                        writer.WriteElementString("descricao", listaDescricao[i]);

                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                }
            }
            catch (Exception ex)
            {
                string msg = "WarMS02: O arquivo de máscara não pode ser gravado. - " + ex.Message;
                if (form != null)
                {
                    form.mensagem_status(msg);
                    form.debug(msg, 'e');
                }
                // This dialog appears even when form is null, unlike the reports in the other
                // methods.
                MessageBox.Show(msg, "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        // receber um código e analisar se a máscara é válida
        public string[] analisaIDstr(string ID, int quantidadeCaracteres)
        {
            // Only masks of exactly quantidadeCaracteres length are tried, and the first match in
            // list order wins. ID must have at least that many characters, plus one when it starts
            // with an apostrophe. Example: mask "AB??12", ID "'AB7X12", length 6: the scan starts
            // at ID[1], both '?' accept 7 and X, and the result is {ensaio, descricao, mascara}.
            int k, j, pos_id;
            string[] retorno = null;

            if (carregada == false)
                return null;

            for (k = 0; k < listaMascaras.Count; k++)
            {
                if (listaMascaras[k].Length != quantidadeCaracteres)   // evita estouro de memória
                    continue;

                pos_id = 0;
                if (ID[0] == '\'')  // caso esteja vindo uma string no código de barras backsplash é o caracter de controle
                    pos_id += 1;

                for (j = 0; j < quantidadeCaracteres; j++)
                {
                    if ((listaMascaras[k][j] != ID[pos_id++]) && (listaMascaras[k][j] != '?'))
                    {
                        // Resetting j keeps the completed-scan check below from treating a
                        // mismatch as a match.
                        j = 0;
                        break;
                    }
                }

                if (j == quantidadeCaracteres)  // deu match
                {
                    retorno = new string[3];
                    retorno[0] = listaArquivos[k];
                    retorno[1] = listaDescricao[k];
                    retorno[2] = listaMascaras[k];
                    return retorno;
                }
            }
            return null;
        }
        //{qa[0]=arquivo ensaio;qa[1]=mascara associada; qa[2]=especifico no }
        public string[] analisaIDvbyte(string nID, int quantidadeCaracteres)
        {
            // Only the first quantidadeCaracteres positions are compared, so masks longer than
            // that are still candidates. There is no apostrophe skip here. The result is {ensaio,
            // mascara, literal characters matched, characters matched by '?'}.
            int k, j;
            string[] retorno = new string[4];

            if (carregada == false)
                return null;

            for (k = 0; k < listaMascaras.Count; k++)
            {
                string espe = "";
                string undi = "";

                if (listaMascaras[k].Length < quantidadeCaracteres)
                    continue;

                /* Utilizado caso em qu ?e ineteressando, por enquanto sem uso */
                for (j = 0; j < quantidadeCaracteres; j++)
                {
                    // A '$' position accepts any character and records it nowhere. Example: mask
                    // "AB?$C", nID "ABxyC", length 5 gives espe "ABC" and undi "x".
                    if (listaMascaras[k][j] == '$')
                    {
                        ;
                    }
                    else if (listaMascaras[k][j] == '?')
                        undi += nID[j];
                    else if (listaMascaras[k][j] == nID[j])
                        espe += nID[j];
                    else
                        break;
                }

                // A break on mismatch leaves j short of quantidadeCaracteres, so only a full scan
                // reaches this branch.
                if (j == quantidadeCaracteres)  // deu match
                {
                    retorno[0] = listaArquivos[k];
                    retorno[1] = listaMascaras[k];/* Mascara Associada */
                    retorno[2] = espe;
                    retorno[3] = undi;
                    return retorno;
                }
            }
            return null;
        }
    }


    /// Enumeradores que auxiliam a apontar o indice das celulas

    public static class CONFIG_HGF
    {
        // Posicao da memoria 
        public static byte POS_MEMORIA = 1;

        // Configuracao grupo BT
        public static byte GB_ORDEM = 2;
        /// <summary>
        /// The values are plain mutable static bytes, not constants, so any code can reassign them
        /// at run time.
        /// </summary>
        public static byte HP_ORDEM = 3;

        public static byte GB_QUANT_MEDIDAS = 4;
        public static byte HP_QUANT_MEDIDAS = 5;

        public static byte gb_tempo = 6;
        public static byte gb_corrente = 7;
        public static byte gb_r_max = 8;

        // Altera par de configuracoes baixo potencial.
        public static byte hp_tempo = 9;


        // Altera par de configuracoes alto potencial.
        public static byte config_medida_hp_v_min = 11;
        /// <summary>
        /// No field here holds index 10 or 13.
        /// </summary>
        public static byte config_medida_hp_v_max = 12;

        // Altera par de configuracoes baixo potencial.
        public static byte config_medida_hp_ifalha = 14;
        public static byte mascara = 15;
        public static byte descricao = 16;

        /// <summary>
        /// The tf_ indexes run consecutively from 17 to 31.
        /// </summary>
        public static byte tf_habilitado = 17;
        public static byte tf_tomada = 18;
        public static byte tf_vmin = 19;
        public static byte tf_vmax = 20;
        public static byte tf_imin = 21;
        public static byte tf_imax = 22;
        public static byte tf_papmin = 23;
        public static byte tf_papmax = 24;
        public static byte tf_patmin = 25;
        public static byte tf_patmax = 26;
        public static byte tf_fpmin = 27;
        public static byte tf_fpmax = 28;
        public static byte tf_tempo = 29;
        public static byte tf_vlim = 30;
        public static byte tf_ilim = 31;

    }

    static class Program
    {
        public static string nomeArquivoConfiguracao = "config_software.config"; // nome do arquivo de configuração
        public static string nomePrograma;
        /// <summary>
        /// The relative path is resolved against the process's current working directory, not the
        /// executable's folder.
        /// </summary>
        public static string arquivoLog = "..\\Sistema\\Logs\\Ensaios_WIFI\\log.txt"; // caminho e nome do log
        /// <summary>
        /// These path fields start null and are filled by code outside Main before use;
        /// iniciaArquivoMascara, for example, reads arquivo_mascaras.
        /// </summary>
        public static string arquivo_config_software;  // caminho para arquivo de configuração do software
        public static string arquivo_cadastro_usuario; // caminho para arquivo de configuração de usuario
        public static string arquivo_mascaras; // caminho para arquivo de mascaras ensaios x codigo equipto
        public static string diretorio_config;  // caminho para diretorio de configuração
        public static string diretorio_config_ensaio_temporario;  // diretorio temporario da configuração de ensaio
        public static string diretorio_resultados_de_ensaios; // caminho para os resultados dos ensaios //  caminho absoluto
        public static string diretorio_resultados_PDF;
        public static string arquivoImpressao;
        public static string APP_configuracoes;
        public static int TEMPO_PING = 10000;
        public static string MODELO_TESTE_CONTINUO;
        public static string CODIGO_EQUIPAMENTO_TESTE_CONTINUO;
        public static string CODIGO_DIGITADO_TESTE_CONTINUO;
        public static int QUANT_LINHA_GRIDVIEW_RESULTADOS = 28;
        public static bool JALVOLIN = false;
        public static bool TESTE_CONTINUO = false;

        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Threads with no culture of their own then parse and format numbers with en-US rules,
            // for example a period as the decimal separator, whatever the Windows regional
            // settings are.
            CultureInfo culture = new CultureInfo("en-US");
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            // Both calls must come before any window is created; SetCompatibleTextRenderingDefault
            // throws if a window already exists. Run blocks until Form1 closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());

        }

    }
}
