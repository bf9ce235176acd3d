/*
 * Writes test results as ';'-separated lines to a CSV file whose 44-column header matches the row
 * built in ControleTCP.monta_linha_resultado. A missing file is created with that header first,
 * and errors are reported through the form instead of being thrown.
 */
using System;
using System.IO;

namespace Ensaios_WIFI
{
    class Cresultado_CSV
    {
        private Form1 form;
        public Cresultado_CSV(Form1 _form)
        {
            form = _form;
        }

        /// <summary>
        /// Returns true when the CSV file under endereco can be written. An existing file is opened
        /// for writing as a test, and a missing one is created holding only the header.
        /// </summary>
        public bool valida_arquivo (string endereco, string nome)
        {
            string arquivo = endereco + "/" + nome + ".csv";

            if (File.Exists(arquivo))
            {
                bool escrita;
                // OpenWrite throws if the file is locked; that counts as not writable.
                try
                {
                    // OpenWrite keeps the existing content; the stream is closed right away, so
                    // the file is left unchanged.
                    FileStream testFile = File.OpenWrite(arquivo);
                    escrita = testFile.CanWrite;
                    testFile.Close();
                }
                catch (Exception e)
                {
                    string str = "ErroRC04: abrir aquivo csv (" + arquivo + ")." + e.Message;
                    form.mensagem_status(str);
                    form.debug(str, 'e');
                    return false;
                }
                return escrita;
            }
            else
            {
                // Creating the file here means grava_resultado will not need to add the header
                // later.
                string cabecalho = cabecalho_func();
                try
                {
                    File.WriteAllText(arquivo, cabecalho);
                    return true;
                }
                catch(Exception e)
                {
                    string str = "ErroRC01: criar aquivo csv (" + arquivo + ")." + e.Message;
                    form.mensagem_status(str);
                    form.debug(str, 'e');
                    return false;
                }
            }
        }
        private string cabecalho_func()
        {
            return "Usuario;Matricula;Testador;Data;Ensaio;ID;Resultado final;TF Resultado;GB1 Resultado;GB2 Resultado;GB3 Resultado;GB4 Resultado;GB5 Resultado;HP1 Resultado;HP2 Resultado;HP3 Resultado;HP4 Resultado;HP5 Resultado;TF Medida;TF Tensao-V;TF Corrente-A;TF Pot Aparente-VA;TF Pot ativa-W;TF Fator de Pot;GB1 Corrente-A;GB1 Resistencia-mOhms;GB2 Corrente-A;GB2 Resistencia-mOhms;GB3 Corrente-A;GB3 Resistencia-mOhms;GB4 Corrente-A;GB4 Resistencia-mOhms;GB5 Corrente-A;GB5 Resistencia-mOhms;HP1 Tensao-V;HP1 Corrente-mA;HP2 Tensao-V;HP2 Corrente-mA;HP3 Tensao-V;HP3 Corrente-mA;HP4 Tensao-V;HP4 Corrente-mA;HP5 Tensao-V;HP5 Corrente-mA" + Environment.NewLine;
        }

        /// <summary>
        /// Appends one row to the file configured in form.arquivo_Configuracao, creating it with
        /// the header first if missing; on any file error the row is dropped after logging ErroRC03
        /// or ErroRC02.
        /// </summary>
        public void grava_resultado(string[] str)
        {
            // The first value starts the line and every further one is added after a ';'.
            string linha_csv = str[0];
            string arquivo = form.arquivo_Configuracao.CSV_Endereco + "\\" + form.arquivo_Configuracao.CSV_Nome + ".csv";
            // The header is written only when the file does not exist yet, so an existing file
            // never gets a second header.
            if (!File.Exists(arquivo))
            {
                string cabecalho = cabecalho_func();
                try 
                { 
                    File.WriteAllText(arquivo, cabecalho);
                }
                catch(Exception e) 
                {
                    string erro = "ErroRC03: criar aquivo csv (" + arquivo + ")." + e.Message + ". Não foi possível salvar resultado.";

                    form.mensagem_status(erro);
                    form.debug(erro,'e');

                    return; 
                }
            }
            // Values are joined as they are, with no quoting, so a value holding ';' adds columns
            // to that line.
            for (int i = 1; i < str.Length; i++) linha_csv = linha_csv + ";" + str[i];
            linha_csv = linha_csv + Environment.NewLine;
            try 
            { 
                File.AppendAllText(arquivo, linha_csv); 
            }
            catch(Exception e) 
            { 
                string erro = "ErroRC02: salvar aquivo csv (" + arquivo + ")." + e.Message + ". Não foi possível salvar resultado.";

                form.mensagem_status(erro);
                form.debug(erro,'e');

                return; 
            }
        }
    }
}
