/*
 * Lets someone replace the stored administrator login after proving they hold a key file. The user
 * picks a .keyAdm file, and its text is decrypted with Program.codigoCriptografia. It must equal
 * the validation string set in the constructor before the login and password fields are checked.
 * Only then is an XML UserADM record holding the Login and the encrypted Senha written to
 * Program.arquivoADM. Progress and failures are reported through the owning Form1's debug method.
 */
using System;
using System.Windows.Forms;
using System.IO;

using System.Xml;

namespace APP_configuracoes
{
    public partial class CadastrarADM : Form
    {
        /// <summary>
        /// Owning form, used here only to send log messages through debug.
        /// </summary>
        private Form1 form1;
        /// <summary>
        /// Exact plaintext a decrypted key file must produce to be accepted.
        /// </summary>
        string string_validacao;


        public CadastrarADM(Form1 _form1)
        {
            form1 = _form1;
            InitializeComponent();
            string_validacao ="RecadastrarADMIN";
        }


        private void CadastrarADM_Shown(object sender, EventArgs e)
        {
            // Masks the password whenever the checkbox is unchecked; setting it on Shown makes the
            // initial state follow the checkbox.
            textBoxSenha.UseSystemPasswordChar = !(checkBoxVisualizarSenha.Checked);
        }

        private void checkBoxVisualizarSenha_CheckedChanged(object sender, EventArgs e)
        {
            textBoxSenha.UseSystemPasswordChar = !(checkBoxVisualizarSenha.Checked);
        }

        private void buttonBuscarChave_Click(object sender, EventArgs e)
        {

            using (OpenFileDialog buscar = new OpenFileDialog())
            {
                buscar.Filter = "Arquivo USR (*.keyAdm)|*.keyAdm";
                buscar.Title = "Selecione o arquivo";

                // Only a confirmed selection replaces the path; cancelling keeps whatever was
                // typed or chosen before.
                if (buscar.ShowDialog() == DialogResult.OK)
                {//ok
                    textBoxChave.Text = buscar.FileName;

                    form1.debug("Chave carregada", 'd');
                }
            }
        }

        //CONFIRMAR
        private void buttonConfirma_Click(object sender, EventArgs e)
        {
            // campo "chave" vazio
            if (string.IsNullOrEmpty(textBoxChave.Text))
            {
                MessageBox.Show("Campo 'Chave' \r\nnão pode estar vazio", "Alterar administrador", MessageBoxButtons.OK);
            }

            // verifica se caminho "chave" tem arquivo valido
            else if (!File.Exists(textBoxChave.Text))
            {
                MessageBox.Show("Arquivo 'Chave' invalido\r\nou não existe", "Alterar administrador", MessageBoxButtons.OK);
            }

            else
            {
                // The whole file text is treated as ciphertext. Checks run in a fixed order (key
                // field, file existence, key validity, login, password), so only the first failing
                // check shows a message.
                string chave = System.IO.File.ReadAllText(textBoxChave.Text);


                if (valida_arquivo_chave(chave))
                {
                    // campo "login administrador" vazio
                    if (string.IsNullOrEmpty(textBoxAdm.Text))
                        MessageBox.Show("Campo 'Login administrador' \r\nnão pode estar vazio", "Alterar administrador", MessageBoxButtons.OK);
                    // campo "senha" vazio
                    else if (string.IsNullOrEmpty(textBoxSenha.Text))
                        MessageBox.Show("Campo 'Senha' \r\nnão pode estar vazio", "Alterar administrador", MessageBoxButtons.OK);

                    else
                    {

                        var settings = new XmlWriterSettings { Indent = true, NewLineOnAttributes = true };
                        // Creating the writer from a path overwrites any existing file, so the
                        // previous administrator record is replaced entirely rather than appended
                        // to.
                        using ( XmlWriter writer = XmlWriter.Create(Program.arquivoADM, settings) )
                        {
                            writer.WriteStartDocument();
                            writer.WriteStartElement("UserADM");

                            // Escreve elementos
                            writer.WriteElementString("Login", textBoxAdm.Text);
                            // The password is encrypted with the same key used for key files,
                            // while the login is stored as plain text.
                            writer.WriteElementString("Senha",  Aes256CbcEncrypter.Encrypt(textBoxSenha.Text, Program.codigoCriptografia));

                            writer.WriteEndElement();
                            writer.WriteEndDocument();
                        }


                        form1.debug("Administrador alterado para " + textBoxAdm.Text, 'd');
                        MessageBox.Show("Administrador alterado\r\ncom sucesso", "Alterar administrador", MessageBoxButtons.OK);
                        // The dialog closes only after the file has been written; every failure
                        // path leaves it open for correction.
                        this.Close();
                    }
                }
                else
                {
                    form1.debug("Chave de administrador\r\ninválida", 'd');

                    MessageBox.Show("Chave de administrador\r\ninválida", "Alterar administrador", MessageBoxButtons.OK);
                }

            }

        }

        private void cria_arquivo_chave(string chave)
        {
            // Encrypting string_validacao here yields a file that valida_arquivo_chave accepts;
            // the relative path resolves against the current working directory.
            string encriptado = Aes256CbcEncrypter.Encrypt(chave, Program.codigoCriptografia);


            File.WriteAllText(@".\Sistema\ChaveADM.keyAdm", encriptado);

        }

        private bool valida_arquivo_chave(string chave_codificada)
        {
            string descriptado = Aes256CbcEncrypter.Decrypt(chave_codificada, Program.codigoCriptografia);

            // String equality is ordinal and case-sensitive, so a file decrypting to
            // "recadastraradmin" is rejected.
            if (descriptado == string_validacao)
                return true;
            else
                return false;


        }


    }
}
