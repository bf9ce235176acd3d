using System;
using System.Xml;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Lê o arquivo de usuários que o APP_configuracoes grava (Program.arquivo_cadastro_usuario):
    /// Cadastro_Usuario/Usuario com o atributo id e os elementos Nome, Informacao, Senha e Acesso.
    /// </summary>
    class Carquivo_usuario
    {
        private Form1 form;

        public Carquivo_usuario(Form1 _form)
        {
            form = _form;
        }

        // {código, nome, informação} do usuário na posição, null depois do último
        public string[] buscar_usuario_posicao(string no, int posicao)
        {
            try
            {
                if (!System.IO.File.Exists(Program.arquivo_cadastro_usuario)) return null;
                XmlDocument doc = new XmlDocument();
                doc.Load(Program.arquivo_cadastro_usuario);
                XmlNodeList usuarios = doc.DocumentElement.SelectNodes(no);
                if (posicao < 0 || posicao >= usuarios.Count) return null;

                XmlNode usuario = usuarios[posicao];
                return new string[3] { usuario.Attributes["id"]?.Value ?? "", usuario["Nome"]?.InnerText ?? "", usuario["Informacao"]?.InnerText ?? "" };
            }
            catch (Exception ex)
            {
                string msg = "WarAU01: arquivo de usuários não pode ser lido - " + ex.Message;
                form.mensagem_status(msg);
                form.debug(msg, 'w');
                return null;
            }
        }
    }
}
