/*
 * Writes test results to a SQL Server database over one shared connection. A connect method builds
 * or reads a connection string and passes it to string_de_conexao, which replaces and opens the
 * connection field. monta_comando_sql or monta_comando_sql2 then turn a positional string array
 * into a parameterized INSERT into the configured table, and envia_comando attaches the shared
 * connection and runs it. A connect call must come before envia_comando, because commands are
 * built without a connection. Results go to the owning form as status and debug messages, and
 * failures come back as false instead of exceptions.
 */
using System;
using System.Data.SqlClient;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Holds no connection until a connect method runs; the form supplies both the settings and the
    /// message outputs.
    /// </summary>
    class Cresultado_SQL
    {
        /// <summary>
        /// Owning form, whose arquivo_Configuracao settings are read again at each call and which
        /// receives every mensagem_status and debug message.
        /// </summary>
        private Form1 form;
        /// <summary>
        /// The only connection envia_comando uses; it is null until the first string_de_conexao
        /// call and replaced by each later one.
        /// </summary>
        private SqlConnection connection;

        // inicializa as variáveis
        public Cresultado_SQL(Form1 _form)
        {
            // The connection stays null here, so envia_comando reports ErroRS02 until a connect
            // method has run.
            form = _form;
        }

        // conecta usuário via windows
        public bool conectar_usuario_windows()
        {
            // Builds a Windows-authentication string of the form "Data Source=host,port;...". The
            // port is taken from the SQL_Porta setting.
            String stringConexao;

            stringConexao = "Data Source=" + form.arquivo_Configuracao.SQL_Servior;
            // The port is appended after a comma only when it is set: server "HOST" with port
            // "1433" gives "Data Source=HOST,1433", and with no port just "Data Source=HOST".
            if (!string.IsNullOrEmpty(form.arquivo_Configuracao.SQL_Porta)) stringConexao = stringConexao + "," + form.arquivo_Configuracao.SQL_Porta;
            // SSPI makes the driver log in as the current Windows account, so no user or password
            // is added.
            stringConexao = stringConexao + ";Integrated security=SSPI;initial Catalog=" + form.arquivo_Configuracao.SQL_NomeBanco;

            // The result and all messages come from string_de_conexao; this path sends no extra
            // message of its own.
            return string_de_conexao(stringConexao);
        }

        // conecta usuário via nome de usuário e senha
        public bool conectar_usuario_SQL()
        {
            // Builds a SQL-login connection string. As in the Windows path, the port comes from
            // SQL_Porta.
            String stringConexao;

            stringConexao = "Data Source=" + form.arquivo_Configuracao.SQL_Servior;
            if (!string.IsNullOrEmpty(form.arquivo_Configuracao.SQL_Porta)) stringConexao = stringConexao + "," + form.arquivo_Configuracao.SQL_Porta;
            // User and password are inserted as written in the settings, and Integrated
            // security=no makes the server check these SQL credentials instead of the Windows
            // account.
            stringConexao = stringConexao + ";Integrated security=no;initial Catalog=" + form.arquivo_Configuracao.SQL_NomeBanco + ";User ID=" + form.arquivo_Configuracao.SQL_Usuario + ";Password=" + form.arquivo_Configuracao.SQL_Senha;

            // On success string_de_conexao has already reported "Conexão SQL OK", so this branch
            // sends a second, mode-specific message to the same outputs.
            if (string_de_conexao(stringConexao))
            {
                String str = "Conexão SQL Modo usuário SQL OK";
                form.mensagem_status(str);
                form.debug(str, 'd');
                return true;
            }
            else return false;
        }

        // conecta como string de conexão
        public bool string_de_conexao()
        {
            // Uses the complete string from SQL_StringConexao as it is, without adding any server,
            // port or login parts.
            return string_de_conexao(form.arquivo_Configuracao.SQL_StringConexao);
        }

        // conecta como string de conexão
        public bool string_de_conexao(String comandoConexao)
        {
            try
            {
                // The previous connection, if any, is disposed before reconnecting; on the first
                // call the field is null and the ?. skips the call.
                connection?.Dispose();
                // The field is assigned before Open, so if Open throws, the field keeps this new
                // unopened connection and later envia_comando calls fail with ErroRS02.
                connection = new SqlConnection(comandoConexao);
                connection.Open();
                String str = "Conexão SQL OK";
                form.mensagem_status(str);
                form.debug(str, 'd');
                return true;
            }
            catch (Exception e)
            {
                // Any exception ends here and becomes false with its message appended, whether it
                // is a malformed string thrown by the SqlConnection constructor or a failed login
                // or unreachable server on Open. If the constructor throws, the field still holds
                // the old, already disposed connection.
                String str = "ErroRS01: falha ao enviar STR conexão. " + e.Message;
                form.mensagem_status(str);
                form.debug(str, 'e');
                return false;
            }
        }

        // com base em um array de string, monta comando sql de envio
        public SqlCommand monta_comando_sql(String[] info)
        {
            // The table name is concatenated from SQL_Tabela, while all 44 values go in as
            // parameters. Bracketed column names contain spaces and hyphens, and each @ name is
            // the column name with those replaced by underscores, e.g. [TF Tensao-V] becomes
            // @TF_Tensao_V.
            String initCommand = "INSERT INTO " + form.arquivo_Configuracao.SQL_Tabela +
            "(Usuario,Matricula,Testador,Data,Ensaio,ID,[Resultado Final],[TF resultado],[GB1 Resultado],[GB2 Resultado],[GB3 Resultado],[GB4 Resultado],[GB5 Resultado],[HP1 Resultado],[HP2 Resultado],[HP3 Resultado],[HP4 Resultado],[HP5 Resultado],[TF Medida],[TF Tensao-V],[TF Corrente-A],[TF Pot Aparente-VA],[TF Pot Ativa-W],[TF Fator de Pot],[GB1 Corrente-A],[GB1 Resistencia-mOhms]," +
            "[GB2 Corrente-A],[GB2 Resistencia-mOhms],[GB3 Corrente-A],[GB3 Resistencia-mOhms],[GB4 Corrente-A],[GB4 Resistencia-mOhms],[GB5 Corrente-A],[GB5 Resistencia-mOhms],[HP1 Tensao-V],[HP1 Corrente-mA],[HP2 Tensao-V],[HP2 Corrente-mA],[HP3 Tensao-V],[HP3 Corrente-mA],[HP4 Tensao-V],[HP4 Corrente-mA],[HP5 Tensao-V],[HP5 Corrente-mA])" +
            " VALUES (@Usuario,@Matricula,@Testador,@Data,@Ensaio,@ID,@Resultado_Final,@TF_resultado,@GB1_Resultado,@GB2_Resultado,@GB3_Resultado,@GB4_Resultado,@GB5_Resultado,@HP1_Resultado,@HP2_Resultado,@HP3_Resultado,@HP4_Resultado,@HP5_Resultado,@TF_Medida,@TF_Tensao_V,@TF_Corrente_A,@TF_Pot_Aparente_VA,@TF_Pot_Ativa_W,@TF_Fator_de_Pot," +
            "@GB1_Corrente_A,@GB1_Resistencia_mOhms,@GB2_Corrente_A,@GB2_Resistencia_mOhms,@GB3_Corrente_A,@GB3_Resistencia_mOhms,@GB4_Corrente_A,@GB4_Resistencia_mOhms,@GB5_Corrente_A,@GB5_Resistencia_mOhms,@HP1_Tensao_V,@HP1_Corrente_mA," +
            "@HP2_Tensao_V,@HP2_Corrente_mA,@HP3_Tensao_V,@HP3_Corrente_mA,@HP4_Tensao_V,@HP4_Corrente_mA,@HP5_Tensao_V,@HP5_Corrente_mA);";

            // Built without a connection; envia_comando attaches the shared one before running it.
            SqlCommand command = new SqlCommand(initCommand);

            // info is read strictly by position, so its order must match the column list: index 0
            // is Usuario, 5 is ID, 6 is Resultado Final and 43 is HP5 Corrente-mA. An array with
            // fewer than 44 elements throws IndexOutOfRangeException, which this method does not
            // catch, and extra elements are ignored.
            int pos = 0;
            // AddWithValue infers the type from the .NET value, so these strings are sent as
            // nvarchar and any conversion to the column types happens on the server.
            command.Parameters.AddWithValue("@Usuario", info[pos++]);
            command.Parameters.AddWithValue("@Matricula", info[pos++]);
            command.Parameters.AddWithValue("@Testador", info[pos++]);
            command.Parameters.AddWithValue("@Data", info[pos++]);
            command.Parameters.AddWithValue("@Ensaio", info[pos++]);
            command.Parameters.AddWithValue("@ID", info[pos++]);
            command.Parameters.AddWithValue("@Resultado_Final", info[pos++]);
            command.Parameters.AddWithValue("@TF_resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB1_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB2_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB3_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB4_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB5_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP1_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP2_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP3_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP4_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP5_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@TF_Medida", info[pos++]);
            command.Parameters.AddWithValue("@TF_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@TF_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@TF_Pot_Aparente_VA", info[pos++]);
            command.Parameters.AddWithValue("@TF_Pot_Ativa_W", info[pos++]);
            command.Parameters.AddWithValue("@TF_Fator_de_Pot", info[pos++]);
            command.Parameters.AddWithValue("@GB1_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB1_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB2_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB2_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB3_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB3_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB4_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB4_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB5_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB5_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@HP1_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP1_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP2_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP2_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP3_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP3_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP4_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP4_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP5_Tensao_V", info[pos++]);
            // The last read uses pos without incrementing it, so the array is read up to index 43.
            command.Parameters.AddWithValue("@HP5_Corrente_mA", info[pos]);

            return command;
        }

        // com base em um array de string, monta comando sql de envio
        public SqlCommand monta_comando_sql2(String[] info)
        {
            // Same statement without the Usuario and Matricula columns, so info needs 42 elements
            // and every later field sits two positions earlier than in monta_comando_sql: index 0
            // is Testador, 4 is Resultado Final and 41 is HP5 Corrente-mA.
            String initCommand = "INSERT INTO " + form.arquivo_Configuracao.SQL_Tabela +
            "(Testador,Data,Ensaio,ID,[Resultado Final],[TF resultado],[GB1 Resultado],[GB2 Resultado],[GB3 Resultado],[GB4 Resultado],[GB5 Resultado],[HP1 Resultado],[HP2 Resultado],[HP3 Resultado],[HP4 Resultado],[HP5 Resultado],[TF Medida],[TF Tensao-V],[TF Corrente-A],[TF Pot Aparente-VA],[TF Pot Ativa-W],[TF Fator de Pot],[GB1 Corrente-A],[GB1 Resistencia-mOhms]," +
            "[GB2 Corrente-A],[GB2 Resistencia-mOhms],[GB3 Corrente-A],[GB3 Resistencia-mOhms],[GB4 Corrente-A],[GB4 Resistencia-mOhms],[GB5 Corrente-A],[GB5 Resistencia-mOhms],[HP1 Tensao-V],[HP1 Corrente-mA],[HP2 Tensao-V],[HP2 Corrente-mA],[HP3 Tensao-V],[HP3 Corrente-mA],[HP4 Tensao-V],[HP4 Corrente-mA],[HP5 Tensao-V],[HP5 Corrente-mA])" +
            " VALUES (@Testador,@Data,@Ensaio,@ID,@Resultado_Final,@TF_resultado,@GB1_Resultado,@GB2_Resultado,@GB3_Resultado,@GB4_Resultado,@GB5_Resultado,@HP1_Resultado,@HP2_Resultado,@HP3_Resultado,@HP4_Resultado,@HP5_Resultado,@TF_Medida,@TF_Tensao_V,@TF_Corrente_A,@TF_Pot_Aparente_VA,@TF_Pot_Ativa_W,@TF_Fator_de_Pot," +
            "@GB1_Corrente_A,@GB1_Resistencia_mOhms,@GB2_Corrente_A,@GB2_Resistencia_mOhms,@GB3_Corrente_A,@GB3_Resistencia_mOhms,@GB4_Corrente_A,@GB4_Resistencia_mOhms,@GB5_Corrente_A,@GB5_Resistencia_mOhms,@HP1_Tensao_V,@HP1_Corrente_mA," +
            "@HP2_Tensao_V,@HP2_Corrente_mA,@HP3_Tensao_V,@HP3_Corrente_mA,@HP4_Tensao_V,@HP4_Corrente_mA,@HP5_Tensao_V,@HP5_Corrente_mA);";

            SqlCommand command = new SqlCommand(initCommand);

            int pos = 0;
            command.Parameters.AddWithValue("@Testador", info[pos++]);
            command.Parameters.AddWithValue("@Data", info[pos++]);
            command.Parameters.AddWithValue("@Ensaio", info[pos++]);
            command.Parameters.AddWithValue("@ID", info[pos++]);
            command.Parameters.AddWithValue("@Resultado_Final", info[pos++]);
            command.Parameters.AddWithValue("@TF_resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB1_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB2_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB3_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB4_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@GB5_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP1_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP2_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP3_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP4_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@HP5_Resultado", info[pos++]);
            command.Parameters.AddWithValue("@TF_Medida", info[pos++]);
            command.Parameters.AddWithValue("@TF_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@TF_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@TF_Pot_Aparente_VA", info[pos++]);
            command.Parameters.AddWithValue("@TF_Pot_Ativa_W", info[pos++]);
            command.Parameters.AddWithValue("@TF_Fator_de_Pot", info[pos++]);
            command.Parameters.AddWithValue("@GB1_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB1_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB2_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB2_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB3_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB3_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB4_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB4_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@GB5_Corrente_A", info[pos++]);
            command.Parameters.AddWithValue("@GB5_Resistencia_mOhms", info[pos++]);
            command.Parameters.AddWithValue("@HP1_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP1_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP2_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP2_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP3_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP3_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP4_Tensao_V", info[pos++]);
            command.Parameters.AddWithValue("@HP4_Corrente_mA", info[pos++]);
            command.Parameters.AddWithValue("@HP5_Tensao_V", info[pos++]);
            // The last read is at index 41; a shorter array throws before the command is returned.
            command.Parameters.AddWithValue("@HP5_Corrente_mA", info[pos]);

            return command;
        }

        // envia comando ao banco de dados
        public bool envia_comando(SqlCommand command)
        {
            try
            {
                // The command runs on whichever connection the latest connect call set; if none
                // has run, the field is null and ExecuteNonQuery throws, which the catch reports.
                command.Connection = connection;
                // The affected-row count is discarded, so true means only that no exception was
                // raised.
                command.ExecuteNonQuery();
                return true;
            }
            catch (Exception e)
            {
                // Failures of the INSERT itself, such as a missing table or column or a value the
                // server cannot convert, are reported with the server message and returned as
                // false.
                String str = "ErroRS02: falha ao enviar STR de resultado. " + e.Message;
                form.mensagem_status(str);
                form.debug(str, 'e');
                return false;
            }
        }
    }
}
