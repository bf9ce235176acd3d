using System;
using System.Windows.Forms;

namespace Ensaios_WIFI
{
    public partial class FormUsuario : Form
    {
        private Form1 form;

        public FormUsuario(Form1 _form)
        {
            InitializeComponent();
            form = _form;
        }

        /// <summary>
        /// The list is cleared before it is filled, so a repeated refresh does not duplicate rows.
        /// </summary>
        private void FormUsuario_Shown(object sender, EventArgs e)
        {
            atualiza_lista_usuarios();
        }

        private void atualiza_lista_usuarios()
        {
            // Limpar a lista de visualização
            listViewUsuarios.Items.Clear();

            // Acessar a classe de leitura de arquivo
            Carquivo_usuario carquivo_Usuario = new Carquivo_usuario(form);
            // Positions are read from 0 upward, one at a time.
            int posicao = 0;

            // The loop stops only when buscar_usuario_posicao returns null. Every position before
            // that adds one row, so the rows follow the order of the positions.
            while (true)
            {
                // Buscar informações de usuário (como exemplo, usando "usuario" como parâmetro)
                string[] dados_dos_usuarios = carquivo_Usuario.buscar_usuario_posicao("Usuario", posicao);

                // Verificar se a busca retornou resultados válidos
                if (dados_dos_usuarios == null)
                {
                    return;
                }

                // Criar um item de lista para exibição
                ListViewItem info = new ListViewItem(dados_dos_usuarios);

                // Adicionar o item à lista de visualização
                listViewUsuarios.Items.Add(info);

                // Incrementar o índice para a próxima busca
                posicao++;
            }
        }
    }
}
