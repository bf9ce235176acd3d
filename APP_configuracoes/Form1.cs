using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace APP_configuracoes
{
    /// <summary>
    /// Login (arquivo do administrador, depois arquivo de usuários) e acesso ao editor de usuários e
    /// ao cadastro do administrador.
    /// </summary>
    public partial class Form1 : Form
    {
        // usuário logado; o EditorUsuario lê o acesso dele
        public Usuario usuario = new Usuario();
        /// <summary>
        /// Static, so every Form1 instance shares the lock and each debug call appends one whole
        /// line at a time.
        /// </summary>
        private static readonly object trava_log = new object();

        public Form1()
        {
            InitializeComponent();
            // Creates the log folder so debug can append to it. The path is relative, so it
            // resolves against the working directory.
            Directory.CreateDirectory(Path.GetDirectoryName(Program.arquivoLog));
        }

        public void debug(string msg, char tipo)
        {
            lock (trava_log)
            {
                try
                {
                    // Write errors are swallowed so that logging never stops the caller.
                    File.AppendAllText(Program.arquivoLog, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " [" + tipo + "] " + msg + Environment.NewLine);
                }
                catch (Exception) { }
            }
        }

        private void buttonEntrar_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxCodigo.Text) || string.IsNullOrEmpty(textBoxSenha.Text))
            {
                MessageBox.Show("Campos 'Código' e 'Senha'\r\nnão podem estar vazios", "Login", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            Usuario logado = valida_login(textBoxCodigo.Text, textBoxSenha.Text);
            // The password box is cleared whether or not the login succeeds.
            textBoxSenha.Text = string.Empty;
            if (logado == null)
            {
                // Only the code is logged here, never the password.
                debug("Login recusado: " + textBoxCodigo.Text, 'w');
                MessageBox.Show("Código ou senha inválidos", "Login", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            usuario = logado;
            debug("Login: " + usuario.codigo + " (" + usuario.acesso + ")", 'd');
            labelLogado.Text = usuario.codigo + " - " + usuario.nome + " (" + usuario.acesso + ")";
            buttonUsuarios.Enabled = true;
        }

        // O administrador (acesso "Administrador") e depois os usuários cadastrados; null se nenhum confere.
        public Usuario valida_login(string codigo, string senha)
        {
            try
            {
                // The admin file is checked first. A code that is both the admin login and a user
                // id logs in as Administrador.
                if (File.Exists(Program.arquivoADM))
                {
                    XElement adm = XDocument.Load(Program.arquivoADM).Root;
                    if ((string)adm.Element("Login") == codigo && Aes256CbcEncrypter.Decrypt((string)adm.Element("Senha") ?? "", Program.codigoCriptografia) == senha)
                        return new Usuario { codigo = codigo, nome = "Administrador", acesso = "Administrador" };
                }
                if (File.Exists(Program.arquivoUsuarios))
                {
                    // Only direct children of the root are searched, and the first matching id
                    // wins. A missing Senha casts to null and is decrypted as "".
                    XElement cadastro = XDocument.Load(Program.arquivoUsuarios).Root.Elements("Usuario").FirstOrDefault(u => (string)u.Attribute("id") == codigo);
                    if (cadastro != null && Aes256CbcEncrypter.Decrypt((string)cadastro.Element("Senha") ?? "", Program.codigoCriptografia) == senha)
                        return new Usuario { codigo = codigo, nome = (string)cadastro.Element("Nome") ?? "", info = (string)cadastro.Element("Informacao") ?? "", acesso = (string)cadastro.Element("Acesso") ?? "" };
                }
            }
            catch (Exception ex)
            {
                // Any read or parse error means the login fails, because execution falls through
                // to null.
                debug("Erro ao ler arquivo de login. " + ex.Message, 'e');
            }
            return null;
        }

        private void buttonUsuarios_Click(object sender, EventArgs e)
        {
            // Modal, so the editor works with the user who was logged in when it opened.
            new EditorUsuario(this).ShowDialog(this);
        }

        private void buttonAdministrador_Click(object sender, EventArgs e)
        {
            new CadastrarADM(this).ShowDialog(this);
        }
    }
}
