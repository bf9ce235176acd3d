using System;
using System.Globalization;
using System.Windows.Forms;

namespace APP_configuracoes
{
    static class Program
    {
        public static string arquivoADM = "..\\Sistema\\UsuarioADM.xml";        // gravado pelo CadastrarADM
        public static string arquivoUsuarios = "..\\Sistema\\Usuarios.xml";     // o mesmo que o Ensaios_WIFI lista
        public static string arquivoLog = "..\\Sistema\\Logs\\APP_configuracoes\\log.txt";
        public static string codigoCriptografia = "Ensaios_WIFI-APP_configuracoes";    // chave das senhas (Aes256CbcEncrypter)

        /// <summary>
        /// Ponto de entrada principal para o aplicativo.
        /// </summary>
        [STAThread]
        static void Main()
        {
            CultureInfo culture = new CultureInfo("en-US");
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
