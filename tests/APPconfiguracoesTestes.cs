/*
 * Tests for APP_configuracoes that drive the Form1 login, the EditorUsuario user editor and the
 * CadastrarADM admin form on the shared Ui thread. They check the message box texts that Ui
 * captures and the XML written to Ambiente's Sistema folder. Each test writes UsuarioADM.xml or
 * Usuarios.xml before it opens a form, so the forms start from known files. Senha, Usuarios,
 * Login, Editor and Seleciona_e_clica compose into the common steps, in the order: write users,
 * log in, open the editor, act on one row.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using APP_configuracoes;
using Xunit;
using APP = APP_configuracoes;

namespace Testes
{
    public class APPconfiguracoesTestes
    {
        /// <summary>
        /// Uses the same key as APP.Program, so a password stored this way matches what the login
        /// screen decrypts and compares.
        /// </summary>
        static string Senha(string texto) { return Aes256CbcEncrypter.Encrypt(texto, APP.Program.codigoCriptografia); }

        /// <summary>
        /// Takes id/access pairs and rewrites the whole file, giving each user the password "senha"
        /// + id. For example, ("S01", "Supervisor") yields user S01 with password "senhaS01", which
        /// the second test logs in with. An odd argument count throws on id_acesso[i + 1].
        /// </summary>
        static void Usuarios(params string[] id_acesso)
        {
            XElement cadastro = new XElement("Cadastro_Usuario");
            for (int i = 0; i < id_acesso.Length; i += 2)
                cadastro.Add(new XElement("Usuario", new XAttribute("id", id_acesso[i]), new XElement("Nome", "Nome " + id_acesso[i]),
                    new XElement("Informacao", ""), new XElement("Senha", Senha("senha" + id_acesso[i])), new XElement("Acesso", id_acesso[i + 1])));
            cadastro.Save(Ambiente.Arquivo("Usuarios.xml"));
        }

        /// <summary>
        /// Every control access runs inside Ui.Executa because WinForms controls must be used on
        /// the thread that created them. PerformClick runs the login handler before Executa
        /// returns, so callers can read form.usuario right away. A failure message box is closed by
        /// Ui's timer and does not block.
        /// </summary>
        static APP.Form1 Login(string codigo, string senha)
        {
            return Ui.Executa(() =>
            {
                APP.Form1 form = new APP.Form1();
                form.Show();
                Ambiente.Campo<TextBox>(form, "textBoxCodigo").Text = codigo;
                Ambiente.Campo<TextBox>(form, "textBoxSenha").Text = senha;
                Ambiente.Campo<Button>(form, "buttonEntrar").PerformClick();
                return form;
            });
        }

        /// <summary>
        /// The wait accepts either loaded state: access levels in the combo for users who may add,
        /// or the add group disabled for a Padrao user. Espera's false result after 15 s is ignored
        /// here.
        /// </summary>
        static EditorUsuario Editor(APP.Form1 form)
        {
            EditorUsuario editor = Ui.Executa(() => { EditorUsuario e = new EditorUsuario(form); e.Show(); return e; });
            Ambiente.Espera(() => Ui.Executa(() => Ambiente.Campo<ComboBox>(editor, "comboBoxAcesso").Items.Count > 0 || !Ambiente.Campo<GroupBox>(editor, "groupBoxIncluir").Enabled));
            return editor;
        }

        /// <summary>
        /// Leaves exactly the row whose text equals codigo selected, so the context menu item named
        /// by menu acts on that single user.
        /// </summary>
        static void Seleciona_e_clica(EditorUsuario editor, string codigo, string menu)
        {
            Ui.Executa(() =>
            {
                ListView lista = Ambiente.Campo<ListView>(editor, "listViewUsuarios");
                foreach (ListViewItem item in lista.Items) item.Selected = item.Text == codigo;
                Ambiente.Campo<ToolStripMenuItem>(editor, menu).PerformClick();
            });
        }

        [Fact]
        public void Login_do_administrador_abre_o_editor_que_inclui_o_usuario_no_arquivo()
        {
            // Admin login "admin" with the encrypted password "adm123"; the file is overwritten on
            // each run.
            File.WriteAllText(Ambiente.Arquivo("UsuarioADM.xml"), new XElement("UserADM", new XElement("Login", "admin"), new XElement("Senha", Senha("adm123"))).ToString());
            Usuarios("S01", "Supervisor");

            // A wrong password must leave the access level empty.
            APP.Form1 form = Login("admin", "errada");
            Assert.Equal("Código ou senha inválidos", Ui.UltimaMensagem());
            Assert.Equal("", form.usuario.acesso);
            // The retry reuses the same form, so the second click replaces the failed state.
            Ui.Executa(() =>
            {
                Ambiente.Campo<TextBox>(form, "textBoxSenha").Text = "adm123";
                Ambiente.Campo<Button>(form, "buttonEntrar").PerformClick();
            });
            Assert.Equal("Administrador", form.usuario.acesso);

            // Inicia does not wait for the click handler to finish. The editor is therefore found
            // afterwards among Application.OpenForms.
            Ui.Inicia(() => Ambiente.Campo<Button>(form, "buttonUsuarios").PerformClick());
            EditorUsuario editor = null;
            Assert.True(Ambiente.Espera(() => (editor = Ui.Executa(() => Application.OpenForms.OfType<EditorUsuario>().FirstOrDefault())) != null));
            // One row: the S01 user written above.
            Ambiente.Espera(() => Ui.Executa(() => Ambiente.Campo<ListView>(editor, "listViewUsuarios").Items.Count == 1));
            Ui.Executa(() =>
            {
                // The administrator is offered Supervisor and Padrao, in that order, and not
                // Administrador.
                Assert.Equal(new object[] { "Supervisor", "Padrao" }, Ambiente.Campo<ComboBox>(editor, "comboBoxAcesso").Items.Cast<object>().ToArray());
                Ambiente.Campo<TextBox>(editor, "tbCodigo").Text = "P01";
                Ambiente.Campo<ComboBox>(editor, "comboBoxAcesso").SelectedItem = "Padrao";
                Ambiente.Campo<TextBox>(editor, "tbNome").Text = "Paula";
                Ambiente.Campo<TextBox>(editor, "tbInfo").Text = "turno B";
                Ambiente.Campo<TextBox>(editor, "tbSenha").Text = "pad123";
                Ambiente.Campo<Button>(editor, "btIncluir").PerformClick();
            });
            // o código de outro usuário não é aceito numa edição
            Seleciona_e_clica(editor, "P01", "MouseBtDirLisview_Editar");
            Ui.Executa(() =>
            {
                Ambiente.Campo<TextBox>(editor, "tbCodigo").Text = "S01";
                Ambiente.Campo<TextBox>(editor, "tbSenha").Text = "outra";
                Ambiente.Campo<Button>(editor, "btIncluir").PerformClick();
            });
            Assert.Equal("Código de usuário já existe", Ui.UltimaMensagem());
            // The forms are closed before Usuarios.xml is read back.
            Ui.Executa(() => { editor.Close(); form.Close(); });

            // Single throws if P01 is missing or appears twice.
            XElement incluido = XDocument.Load(Ambiente.Arquivo("Usuarios.xml")).Root.Elements("Usuario").Single(u => (string)u.Attribute("id") == "P01");
            Assert.Equal("Padrao", (string)incluido.Element("Acesso"));
            Assert.Equal("Paula", (string)incluido.Element("Nome"));
            // The stored password decrypts back to the typed one.
            Assert.Equal("pad123", Aes256CbcEncrypter.Decrypt((string)incluido.Element("Senha"), APP.Program.codigoCriptografia));
            // The new user can log in with the access level that was saved.
            Assert.Equal("Padrao", Login("P01", "pad123").usuario.acesso);
        }

        [Fact]
        public void Supervisor_nao_edita_nem_exclui_supervisor_e_padrao_so_ve_a_lista()
        {
            // Two supervisors, one administrador and two padrao users, saved in this order.
            Usuarios("S01", "Supervisor", "S02", "Supervisor", "A01", "Administrador", "P01", "Padrao", "P02", "Padrao");
            APP.Form1 supervisor = Login("S01", "senhaS01");
            Assert.Equal("Supervisor", supervisor.usuario.acesso);
            EditorUsuario editor = Editor(supervisor);
            // A supervisor may only create Padrao users.
            Assert.Equal(new object[] { "Padrao" }, Ui.Executa(() => Ambiente.Campo<ComboBox>(editor, "comboBoxAcesso").Items.Cast<object>().ToArray()));

            Seleciona_e_clica(editor, "S02", "MouseBtDirLisview_Editar");
            Assert.StartsWith("Sem acesso para editar um 'Supervisor'", Ui.UltimaMensagem());
            // After a refused edit the button still says "Incluir", so the editor did not switch
            // into edit mode.
            Assert.Equal("Incluir", Ui.Executa(() => Ambiente.Campo<Button>(editor, "btIncluir").Text));
            Seleciona_e_clica(editor, "A01", "MouseBtDirLisview_Editar");
            Assert.StartsWith("Sem acesso para editar um 'Administrador'", Ui.UltimaMensagem());
            Seleciona_e_clica(editor, "S02", "MouseBtDirLisview_Excluir");
            Assert.StartsWith("Sem acesso para excluir um 'Supervisor'", Ui.UltimaMensagem());
            Seleciona_e_clica(editor, "P01", "MouseBtDirLisview_Excluir");
            // Only P01 is removed; the remaining users keep their original file order.
            Assert.Equal(new[] { "S01", "S02", "A01", "P02" }, XDocument.Load(Ambiente.Arquivo("Usuarios.xml")).Root.Elements("Usuario").Select(u => (string)u.Attribute("id")).ToArray());
            Ui.Executa(() => { editor.Close(); supervisor.Close(); });

            APP.Form1 padrao = Login("P02", "senhaP02");
            editor = Editor(padrao);
            // A Padrao user sees the list, but both the list and the add group are disabled.
            Assert.False(Ui.Executa(() => Ambiente.Campo<ListView>(editor, "listViewUsuarios").Enabled || Ambiente.Campo<GroupBox>(editor, "groupBoxIncluir").Enabled));
            Ui.Executa(() => { editor.Close(); padrao.Close(); });
        }

        [Fact]
        public void Criptografia_volta_o_texto_e_recusa_o_que_nao_gerou()
        {
            string cifrado = Senha("texto ç 123");
            Assert.NotEqual("texto ç 123", cifrado);
            Assert.Equal("texto ç 123", Aes256CbcEncrypter.Decrypt(cifrado, APP.Program.codigoCriptografia));
            // Input that this class did not encrypt decrypts to "" rather than throwing.
            Assert.Equal("", Aes256CbcEncrypter.Decrypt("não é texto cifrado", APP.Program.codigoCriptografia));
            // Text encrypted with another key does not come back as the original text.
            Assert.NotEqual("texto", Aes256CbcEncrypter.Decrypt(Aes256CbcEncrypter.Encrypt("texto", "outra chave"), APP.Program.codigoCriptografia));
        }

        [Fact]
        public void Cadastro_do_administrador_recusa_chave_vazia_e_chave_errada()
        {
            // Fixed admin file contents, compared byte for byte at the end.
            string adm = Ambiente.Arquivo("UsuarioADM.xml", "<UserADM><Login>admin</Login><Senha>x</Senha></UserADM>");
            string chave_errada = Ambiente.Arquivo("errada.keyAdm", "chave qualquer");
            // This Form1 is never shown; it only serves as the owner handed to CadastrarADM.
            APP.Form1 form = Ui.Executa(() => new APP.Form1());
            CadastrarADM cadastro = Ui.Executa(() => { CadastrarADM c = new CadastrarADM(form); c.Show(); return c; });
            Ui.Executa(() =>
            {
                Ambiente.Campo<TextBox>(cadastro, "textBoxAdm").Text = "novo";
                Ambiente.Campo<TextBox>(cadastro, "textBoxSenha").Text = "nova";
                Ambiente.Campo<Button>(cadastro, "buttonConfirma").PerformClick();
            });
            // Confirming with the key field empty is refused.
            Assert.StartsWith("Campo 'Chave'", Ui.UltimaMensagem());
            Ui.Executa(() =>
            {
                // The key field takes a path to a key file; this one holds arbitrary text.
                Ambiente.Campo<TextBox>(cadastro, "textBoxChave").Text = chave_errada;
                Ambiente.Campo<Button>(cadastro, "buttonConfirma").PerformClick();
                cadastro.Close();
            });
            Assert.Equal("Chave de administrador\r\ninválida", Ui.UltimaMensagem());
            // Neither refusal touches the admin file.
            Assert.Equal("<UserADM><Login>admin</Login><Senha>x</Senha></UserADM>", File.ReadAllText(adm));
        }
    }
}
