/*
 * Consecutive byte keys from 0x01 to 0x09, one for each general configuration item. None repeats,
 * and 0x00 is not used.
 */
using System;

namespace Ensaios_WIFI
{
    public static class CONFIG_DADOS_GERAIS
    {
        public const Byte CODIGO_OPERADOR = 0x01;
        public const Byte NOME_OPERADOR = 0x02;
        public const Byte CODIGO_DIGITADO = 0x03;
        public const Byte ENDERECO_ARQUIVO = 0x04;
        public const Byte OBSERVACAO = 0x05;
        public const Byte MASCARA = 0x06;
        public const Byte OPCAO_GRAVACAO = 0x07;
        public const Byte ARQUIVO_RESULTADOS = 0x08;
        public const Byte DIRETORIO_RESULTADOS = 0x09;
    }
}
