using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Linq;
using System.IO;
using System.Collections.Generic;

namespace APP_configuracoes
{
    public partial class EditorUsuario : Form
    {
        public EditorUsuario(Form1 _form1)
        {
            form1 = _form1;
            InitializeComponent();
        }

        // parente == Form1
        Form1 form1;
        // Item da listView que receberá as informações alteradas enquanto mantém o item dentro da lista na mesma posição
        ListViewItem itemToEdit;

        /// <summary>
        /// Fills the access choices from the logged-in level before loading the list. The password
        /// box starts masked unless the checkbox is already ticked.
        /// </summary>
        private void EditorUsuario_Shown(object sender, EventArgs e)
        {
            configurarAcessoForm();
            if (!carregarUsuarios())
                MessageBox.Show("Erro ao ler arquivo de usuários",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Usar char ' ' se estiver visualizando a senha, char '*' se não estiver visualizando a senha
            tbSenha.UseSystemPasswordChar = !checkBoxVisualizarSenha.Checked;
        }

        // Configura quais acessos o usuário logado pode criar e editar
        private void configurarAcessoForm()
        {
            // Only the lower levels are offered. "Administrador" is never added, so this screen
            // cannot give anyone that level.
            if (form1.usuario.acesso == "Administrador")
            {
                comboBoxAcesso.Items.Add("Supervisor");
                comboBoxAcesso.Items.Add("Padrao");
            }
            else if (form1.usuario.acesso == "Supervisor")
            {
                comboBoxAcesso.Items.Add("Padrao");
            }
            else // O usuario logado é um "Padrão"
            {
                // Any other level, including an empty or unknown one, gets a read-only screen.
                listViewUsuarios.Enabled = false;
                groupBoxIncluir.Enabled = false;
            }
        }

        /// <summary>
        /// Returns false only when reading or parsing throws. The error goes to the debug log, the
        /// caller shows a message, and rows added before the failure stay in the list.
        /// </summary>
        private bool carregarUsuarios()
        {
            try
            {
                // Verificar se arquivo de usuarios existe
                // Se não, criando um
                if (!File.Exists(Program.arquivoUsuarios))
                {
                    // A missing file is created with an empty root, so the later Load calls in
                    // add, edit and delete find a Root element.
                    form1.debug("Arquivo de usuários não existe. Criando...", 'd');

                    XDocument xmlDocument = new XDocument();

                    // Cria o primeiro nó no arquivo para não gerar erro no Load() 
                    xmlDocument.Add(new XElement("Cadastro_Usuario"));
                    xmlDocument.Save(Program.arquivoUsuarios);

                    form1.debug("Arquivo de usuários criado. Nenhum usuário cadastrado", 'd');

                    MessageBox.Show("Nenhum usuário cadastrado",
                                    "Login", 
                                    MessageBoxButtons.OK, 
                                    MessageBoxIcon.Information);
                    return true;
                }

                // Ler arquivo
                XDocument xml = XDocument.Load(Program.arquivoUsuarios);
                // Descendants matches Usuario at any depth, while add, edit and delete look only
                // at direct children of the root. A missing id or child element comes out as null.
                var users = xml.Descendants("Usuario")
                    .Select(usuario => new
                    {
                        Codigo = usuario.Attribute("id")?.Value,
                        Nome = usuario.Element("Nome")?.Value,
                        Informacao = usuario.Element("Informacao")?.Value,
                        Acesso = usuario.Element("Acesso")?.Value
                    });

                // Colocar informações na ListView
                foreach (var user in users)
                {
                    // Column order is code, access, name, info, matching the designer headers. The
                    // edit and delete handlers rely on SubItems[1] being the access level.
                    ListViewItem lvi = new ListViewItem(user.Codigo);
                    lvi.SubItems.Add(user.Acesso);
                    lvi.SubItems.Add(user.Nome);
                    lvi.SubItems.Add(user.Informacao);

                    listViewUsuarios.Items.Add(lvi);
                }
                return true;
            }
            catch (Exception ex)
            {
                form1.debug("Erro ao ler arquivo de usuários. " + ex.Message, 'e');
                return false;
            }
        }

        /// <summary>
        /// One button adds when itemToEdit is null and saves an edit otherwise, with the caption
        /// switching between "Incluir" and "Salvar". Only Informacao may be empty. The password is
        /// always required, so an edit always replaces the stored one.
        /// </summary>
        private void btIncluir_Click(object sender, EventArgs e)
        {
            // Validar campos preenchidos
            // Código
            if (string.IsNullOrEmpty(tbCodigo.Text))
            {
                MessageBox.Show("Campo 'Código do usuário' não pode ser vazio",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Acesso
            if (string.IsNullOrEmpty(comboBoxAcesso.Text))
            {
                MessageBox.Show("Campo 'Acesso' não pode ser vazio",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Nome
            if (string.IsNullOrEmpty(tbNome.Text))
            {
                MessageBox.Show("Campo 'Nome do usuário' não pode ser vazio",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Senha
            if (string.IsNullOrEmpty(tbSenha.Text))
            {
                MessageBox.Show("Campo 'Senha' não pode ser vazio",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Incluir novo registro
            if (itemToEdit == null)
            {
                // The row is added only after the file was saved, keeping list and file in step.
                if (AdicionarUsuario(tbCodigo.Text, tbNome.Text, tbInfo.Text, tbSenha.Text, comboBoxAcesso.Text))
                {
                    // Se cadastrou no XML com sucesso
                    // Adicionar novo registro na ListView
                    ListViewItem itemListVIew = new ListViewItem(tbCodigo.Text);
                    itemListVIew.SubItems.Add(comboBoxAcesso.Text);
                    itemListVIew.SubItems.Add(tbNome.Text);
                    itemListVIew.SubItems.Add(tbInfo.Text);

                    // Incluir o item na listView
                    listViewUsuarios.Items.Add(itemListVIew);
                }
            }
            // Alterando registro
            else
            {
                // Se alterou no XML com sucesso
                if (EditarUsuario(itemToEdit.Text, tbCodigo.Text, tbNome.Text, tbInfo.Text, tbSenha.Text, comboBoxAcesso.Text))
                {
                    // Editar item na ListView
                    itemToEdit.Text = tbCodigo.Text;
                    // Indexes follow the column order set when loading.
                    itemToEdit.SubItems[1].Text = comboBoxAcesso.Text;
                    itemToEdit.SubItems[2].Text = tbNome.Text;
                    itemToEdit.SubItems[3].Text = tbInfo.Text;

                    // Fim da edição e limpar campos
                    itemToEdit = null;
                    btIncluir.Text = "Incluir";
                }
            }

            // Fields are cleared even when add or edit returned false, for example on a duplicate
            // code. After a failed edit, itemToEdit stays set and the button stays "Salvar".
            tbCodigo.Text = string.Empty;
            tbNome.Text = string.Empty;
            tbInfo.Text = string.Empty;
            tbSenha.Text = string.Empty;
            comboBoxAcesso.Text = string.Empty;
        }

        /// <summary>
        /// Reloads the file on every call, so the duplicate check sees the file on disk, not the
        /// list. Codes compare as exact strings, so "A1" and "a1" are different. Load and Save
        /// exceptions are not caught here.
        /// </summary>
        private bool AdicionarUsuario(string codigo, string nome, string informacao, string senha, string acesso)
        {
            XDocument xmlDocument = XDocument.Load(Program.arquivoUsuarios);

            // Verificar se ja existe o código
            XElement existingElement = xmlDocument.Root.Elements("Usuario")
                .FirstOrDefault(u => (string)u.Attribute("id") == codigo);

            // Sair da função se já existe um código
            if (existingElement != null)
            {
                MessageBox.Show("Código de usuário já existe",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }


            //Criptografar a senha
            string senhaCriptografada = Aes256CbcEncrypter.Encrypt(senha, Program.codigoCriptografia);

            // Incluir um usuário no XML
            xmlDocument.Root.Add(new XElement("Usuario",
                    new XAttribute("id", codigo),
                    new XElement("Nome", nome),
                    new XElement("Informacao", informacao),
                    new XElement("Senha", senhaCriptografada),
                    new XElement("Acesso", acesso)));

            // Salvar o XML
            xmlDocument.Save(Program.arquivoUsuarios);

            // The log line leaves out the password.
            form1.debug("Usuario adicionado: " + codigo + " " + nome + " " + informacao + " " + acesso, 'd');
            return true;
        }

        /// <summary>
        /// Removes only the first direct Usuario child with that id.
        /// </summary>
        private bool ExcluirUsuario(string codigo)
        {
            XDocument xmlDocument = XDocument.Load(Program.arquivoUsuarios);

            // Verificar se ja existe o código
            XElement element = xmlDocument.Root
                .Elements("Usuario")
                .FirstOrDefault(u => (string)u.Attribute("id") == codigo);

            // Excluir XML se o código existe
            if (element != null)
            {
                // Logged before Remove while the element is still readable. Nome, Informacao and
                // Acesso must all exist, or .Value throws.
                form1.debug("Usuario removido: " + element.Attribute("id").Value + " " + element.Element("Nome").Value + " " + element.Element("Informacao").Value + " " + element.Element("Acesso").Value, 'd');

                element.Remove();
                xmlDocument.Save(Program.arquivoUsuarios);
                return true;
            }

            MessageBox.Show("Usuário com código " + codigo + " não encontrado!",
                            "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        /// <summary>
        /// Finds the user by the code the row had when editing began, so the code itself can
        /// change, but not to a code another user already has. Every field is overwritten, and a
        /// Senha element must already exist.
        /// </summary>
        private bool EditarUsuario(string codigoAtual, string novoCodigo, string novoNome, string novaInformacao, string novaSenha, string novoAcesso)
        {
            XDocument xmlDocument = XDocument.Load(Program.arquivoUsuarios);

            // Sair da função se o novo código já é de outro usuário
            if (novoCodigo != codigoAtual && xmlDocument.Root.Elements("Usuario").Any(u => (string)u.Attribute("id") == novoCodigo))
            {
                MessageBox.Show("Código de usuário já existe",
                                "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // Procurar pelo usuário com o código fornecido
            XElement usuarioNode = xmlDocument.Root.Elements("Usuario")
                .FirstOrDefault(u => (string)u.Attribute("id") == codigoAtual);

            if (usuarioNode != null)
            {
                // Criptografa a nova senha
                string senhaCriptografada = Aes256CbcEncrypter.Encrypt(novaSenha, Program.codigoCriptografia);

                // Alterar os outros atributos do usuário
                form1.debug("Usuario alterado DE " + usuarioNode.Attribute("id").Value + " " + usuarioNode.Element("Nome").Value + " " + usuarioNode.Element("Informacao").Value + " " + usuarioNode.Element("Acesso").Value +
                            ", PARA " + novoCodigo + " " + novoNome + " " + novaInformacao + " " + novoAcesso, 'd');

                // Values are changed in place, so the user keeps its position in the file.
                usuarioNode.Attribute("id").Value = novoCodigo;
                usuarioNode.Element("Nome").Value = novoNome;
                usuarioNode.Element("Informacao").Value = novaInformacao;
                usuarioNode.Element("Senha").Value = senhaCriptografada;
                usuarioNode.Element("Acesso").Value = novoAcesso;


                xmlDocument.Save(Program.arquivoUsuarios);

                return true;
            }

            MessageBox.Show("Usuário com código " + codigoAtual + " não encontrado!",
                            "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        private void MouseBtDirLisview_Editar_Click(object sender, EventArgs e)
        {
            // Quando algo estiver selecionado na ListView
            if (listViewUsuarios.SelectedItems.Count > 0)
            {
                // Only the first selected row is used. Fields are filled from the list row, not
                // reread from the file, and the password box is left untouched.
                itemToEdit = listViewUsuarios.SelectedItems[0];

                //Se o usuario logado for "Supervisor"
                // E o usuario que vai ser alterado é um "Supervisor" ou "Administrador" gerar erro
                string acessoItem = itemToEdit.SubItems[1].Text;
                if (form1.usuario.acesso == "Supervisor" && (acessoItem == "Supervisor" || acessoItem == "Administrador"))
                {
                    string erro = "Sem acesso para editar um '" + acessoItem + "'\r\n";
                        erro += "Somente um 'Administrador' pode alterar ou incluir um 'Supervisor'";

                    MessageBox.Show(erro,
                        "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // Leaves edit mode so the next click adds instead of overwriting.
                    itemToEdit = null;
                    btIncluir.Text = "Incluir";
                    return;
                }


                // Inserir os valores selecionados em cada campo
                tbCodigo.Text = itemToEdit.Text;
                comboBoxAcesso.Text = itemToEdit.SubItems[1].Text;
                tbNome.Text = itemToEdit.SubItems[2].Text;
                tbInfo.Text = itemToEdit.SubItems[3].Text;

                // Altera o texto do botão para "Salvar", indicando que está no modo de edição
                btIncluir.Text = "Salvar";
            }
        }

        private void MouseBtDirLisview_Excluir_Click(object sender, EventArgs e)
        {
            // Quando algo estiver selecionado na ListView
            if (listViewUsuarios.SelectedItems.Count > 0)
            {
                //Se o usuario logado for "Supervisor"
                // E o usuario que vai ser excluído é um "Supervisor" ou "Administrador" gerar erro
                string acessoItem = listViewUsuarios.SelectedItems[0].SubItems[1].Text;
                // A Supervisor may delete only rows with another access level, such as "Padrao".
                if (form1.usuario.acesso == "Supervisor" && (acessoItem == "Supervisor" || acessoItem == "Administrador"))
                {
                    string erro = "Sem acesso para excluir um '" + acessoItem + "'\r\n";
                        erro += "Somente um 'Administrador' pode excluir um 'Supervisor'";

                    MessageBox.Show(erro,
                        "Info", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                // Se usuario foi excluído com sucesso
                if (ExcluirUsuario(listViewUsuarios.SelectedItems[0].SubItems[0].Text))
                    listViewUsuarios.Items.Remove(listViewUsuarios.SelectedItems[0]);   // Remover da listView
            }
        }

        private void checkBoxVisualizarSenha_CheckedChanged(object sender, EventArgs e)
        {
            // Usar char ' ' se estiver visualizando a senha, char '*' se não estiver visualizando a senha
            tbSenha.UseSystemPasswordChar = !checkBoxVisualizarSenha.Checked;
        }
    }
}
