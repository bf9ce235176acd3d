using System;
using System.Xml;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Configuração do programa, lida de Program.arquivo_config_software (XML, raiz Configuracao,
    /// um elemento por campo). Um campo ausente fica com o valor padrão abaixo.
    /// </summary>
    public class Carquivo_configuracao
    {
        /// <summary>
        /// These defaults stay when the file lacks a field, and also when reading fails.
        /// </summary>
        public string Servidor_IP = "127.0.0.1";
        public int Servidor_Porta = 5000;
        public string SQL_Ativo_Modo = "";     // SQL_USER_WIN, SQL_USER_SQL, SQL_STR ou vazio (desligado)
        public string SQL_Servior = "";
        public string Porta = "";              // porta do SQL no modo usuário Windows
        public string SQL_Porta = "";          // porta do SQL no modo usuário SQL
        public string SQL_NomeBanco = "";
        public string SQL_Usuario = "";
        public string SQL_Senha = "";
        public string SQL_StringConexao = "";
        public string SQL_Tabela = "";
        public string CSV_Ativo = "N";
        public string CSV_Endereco = "";
        public string CSV_Nome = "";

        /// <summary>
        /// doc.Load runs before any field is assigned, so a missing or malformed file leaves every
        /// field with its previous value and returns false.
        /// </summary>
        public bool ler(string arquivo, Form1 form)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(arquivo);
                Servidor_IP = Utils.XMLextraiString(doc, "Configuracao/Servidor_IP", 0, Servidor_IP);
                // The current value is passed down as UInt16, so it must stay within 0..65535. The
                // default 5000 does.
                Servidor_Porta = Utils.XMLextraiUInt(doc, "Configuracao/Servidor_Porta", 0, (UInt16)Servidor_Porta);
                SQL_Ativo_Modo = Utils.XMLextraiString(doc, "Configuracao/SQL_Ativo_Modo", 0, SQL_Ativo_Modo);
                SQL_Servior = Utils.XMLextraiString(doc, "Configuracao/SQL_Servior", 0, SQL_Servior);
                Porta = Utils.XMLextraiString(doc, "Configuracao/Porta", 0, Porta);
                SQL_Porta = Utils.XMLextraiString(doc, "Configuracao/SQL_Porta", 0, SQL_Porta);
                SQL_NomeBanco = Utils.XMLextraiString(doc, "Configuracao/SQL_NomeBanco", 0, SQL_NomeBanco);
                SQL_Usuario = Utils.XMLextraiString(doc, "Configuracao/SQL_Usuario", 0, SQL_Usuario);
                SQL_Senha = Utils.XMLextraiString(doc, "Configuracao/SQL_Senha", 0, SQL_Senha);
                SQL_StringConexao = Utils.XMLextraiString(doc, "Configuracao/SQL_StringConexao", 0, SQL_StringConexao);
                SQL_Tabela = Utils.XMLextraiString(doc, "Configuracao/SQL_Tabela", 0, SQL_Tabela);
                CSV_Ativo = Utils.XMLextraiString(doc, "Configuracao/CSV_Ativo", 0, CSV_Ativo);
                CSV_Endereco = Utils.XMLextraiString(doc, "Configuracao/CSV_Endereco", 0, CSV_Endereco);
                CSV_Nome = Utils.XMLextraiString(doc, "Configuracao/CSV_Nome", 0, CSV_Nome);
                return true;
            }
            catch (Exception ex)
            {
                // The same text, with the ErroCF01 prefix and the file path, goes to both the
                // status line and the log.
                string msg = "ErroCF01: arquivo de configuração não pode ser lido (" + arquivo + ") - " + ex.Message;
                form.mensagem_status(msg);
                form.debug(msg, 'e');
                return false;
            }
        }
    }
}
