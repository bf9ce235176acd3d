/*
 * Six distinct byte constants, numbered 1 through 6, that identify general data fields.
 */
namespace ExportarResultados
{
    public static class CONFIG_DADOS_GERAIS
    {
        public const byte CODIGO_OPERADOR = 1;
        public const byte NOME_OPERADOR = 2;
        public const byte CODIGO_DIGITADO = 3;
        public const byte ENDERECO_ARQUIVO = 4;
        public const byte OBSERVACAO = 5;
        public const byte MASCARA = 6;
    }
}
