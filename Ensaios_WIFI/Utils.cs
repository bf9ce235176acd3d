/*
 * Static helpers used across the program. The XML readers take the text of an XPath match from an
 * XmlDocument and convert it, returning a default when nothing matches. The file also has a random
 * alphanumeric string builder, System.Text.Json save and load methods for Configuracao_ensaio and
 * Resultado_Final files, and conversions between CODIGO_TESTADOR codes and model names. The JSON
 * loaders return null for a missing file, an empty file or one that is exactly "{}", so callers
 * must check the result.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using Microsoft.WindowsAPICodePack.Shell;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Text.Json;


namespace Ensaios_WIFI
{
    static class Utils
    {
        /// <summary>
        /// Reads the text of match number index (zero-based) for the XPath node and converts it.
        /// Only the existence of a first match is tested, so index must be below the match count.
        /// Text such as "70000" or "abc" throws OverflowException or FormatException rather than
        /// returning vdefault.
        /// </summary>
        public static Int16 XMLextraiInt(XmlDocument doc, string node, int index, Int16 vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
                return Convert.ToInt16(doc.SelectNodes(node)[index].InnerText);
            else
                return vdefault;
        }

        /// <summary>
        /// Same pattern with the range 0 to 65535. A negative text such as "-1" throws
        /// OverflowException.
        /// </summary>
        public static UInt16 XMLextraiUInt(XmlDocument doc, string node, int index, UInt16 vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
                return Convert.ToUInt16(doc.SelectNodes(node)[index].InnerText);
            else
                return vdefault;
        }

        /// <summary>
        /// Same pattern with the range 0 to 4294967295.
        /// </summary>
        public static UInt32 XMLextraiUInt32(XmlDocument doc, string node, int index, UInt32 vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
                return Convert.ToUInt32(doc.SelectNodes(node)[index].InnerText);
            else
                return vdefault;
        }

        public static double XMLextraiDouble(XmlDocument doc, string node, int index, double vdefault)
        {
            if (doc.SelectSingleNode(node) != null)
            {
                // The comma is the decimal separator whatever the machine culture, so "3,5" gives
                // 3.5.
                NumberFormatInfo ni_cult = new NumberFormatInfo();
                ni_cult.NumberDecimalSeparator = ",";
                return Convert.ToDouble(doc.SelectNodes(node)[index].InnerText, ni_cult);

            }
            else
                return vdefault;
        }

        public static string XMLextraiString(XmlDocument doc, string node, int index, string vdefault)
        {
            // The text is returned without conversion. vdefault is used only when the path has no
            // match, not when the node is empty.
            if (doc.SelectSingleNode(node) != null)
                return doc.SelectNodes(node)[index].InnerText;
            else
                return vdefault;
        }

        public static byte[] XMLextraiVetByte(XmlDocument doc, string node, int index)
        {
            // There is no default here: an absent node gives null. Each character becomes one
            // ASCII byte, and any non-ASCII character becomes '?'.
            if (doc.SelectSingleNode(node) != null)
                return System.Text.Encoding.ASCII.GetBytes(doc.SelectNodes(node)[index].InnerText);
            else
                return null;
        }

        public static bool XMLextraiBool(XmlDocument doc, string node, int index, bool vdefault)
        {
            // Accepts "True" or "false" in any letter case. "1" or "yes" throw FormatException.
            if (doc.SelectSingleNode(node) != null)
                return Convert.ToBoolean(doc.SelectNodes(node)[index].InnerText);
            else
                return vdefault;
        }

        public static byte XMLextraiByte(XmlDocument doc, string node, int index, byte vdefault)
        {
            // The range is 0 to 255, so "256" throws OverflowException.
            if (doc.SelectSingleNode(node) != null)
                return Convert.ToByte(doc.SelectNodes(node)[index].InnerText);
            else
                return vdefault;
        }

        public static sbyte XMLextraiSByte(XmlDocument doc, string node, int index, sbyte vdefault)
        {
            // The range is -128 to 127.
            if (doc.SelectSingleNode(node) != null)
                return Convert.ToSByte(doc.SelectNodes(node)[index].InnerText);
            else
                return vdefault;
        }

        // Método auxiliar para gerar uma string aleatória
        public static string GeraStringAleatoria(int tamanho)
        {
            // Each of the tamanho positions is drawn independently from the 62 letters and digits.
            // A tamanho of 0 gives an empty string, and a negative value throws
            // ArgumentOutOfRangeException from Enumerable.Repeat.
            Random random = new Random();
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789", tamanho)
                .Select(s => s[random.Next(s.Length)])
                .ToArray());
        }

        // MÉTODO PARA SALVAR
        public static void Salva_ConfigEnsaio_Json(Configuracao_ensaio configuracao, string caminhoArquivo)
        {
            string json = System.Text.Json.JsonSerializer.Serialize(configuracao, new JsonSerializerOptions
            {
                WriteIndented = true // Torna o arquivo JSON mais legível
            });

            // Overwrites any existing file at caminhoArquivo, or creates it if it is absent.
            File.WriteAllText(caminhoArquivo, json);
        }

        // MÉTODO PARA LER
        public static Configuracao_ensaio Ler_ConfigEnsaio_Json(string caminhoArquivo)
        {
            if (!File.Exists(caminhoArquivo))
                return null;

            // A missing file, an empty file or the exact text "{}" all give null. Whitespace
            // inside the braces, as in "{ }", is passed on to the deserializer.
            string json = File.ReadAllText(caminhoArquivo);

            // Verifica se o JSON está vazio ou é apenas "{}"
            if (string.IsNullOrEmpty(json) || json == "{}")
                return null;

            // Malformed JSON throws JsonException. Property names must match in case, because no
            // options are passed.
            return System.Text.Json.JsonSerializer.Deserialize<Configuracao_ensaio>(json);
        }

        // MÉTODO PARA SALVAR RESULTADO DO ENSAIO
        public static void Salva_Resultado_Final_Json(Resultado_Final resultado, string caminhoArquivo)
        {
            string json = System.Text.Json.JsonSerializer.Serialize(resultado, new JsonSerializerOptions
            {
                WriteIndented = true // Torna o arquivo JSON mais legível
            });

            // Same overwrite behaviour as Salva_ConfigEnsaio_Json.
            File.WriteAllText(caminhoArquivo, json);
        }

        // MÉTODO PARA LER RESULTADO DO ENSAIO
        public static Resultado_Final Ler_Resultado_Final_Json(string caminhoArquivo)
        {
            if (!File.Exists(caminhoArquivo))
                return null;

            // Same null rules as Ler_ConfigEnsaio_Json: a missing file, an empty file or exactly
            // "{}" gives null.
            string json = File.ReadAllText(caminhoArquivo);

            // Verifica se o JSON está vazio ou é apenas "{}"
            if (string.IsNullOrEmpty(json) || json == "{}")
                return null;

            return System.Text.Json.JsonSerializer.Deserialize<Resultado_Final>(json);
        }

        public static String Nome_Modelo_Equipamento(byte modelo)
        {
            // Codes outside CODIGO_TESTADOR give "DESCONHECIDO". An example is 0, which
            // Converte_Nome_Em_Codigo_Equipamento returns for an unknown name.
            switch (modelo)
            {
                case CODIGO_TESTADOR.LGI2000: return "LGI2000";
                case CODIGO_TESTADOR.HGI7000: return "HGI7000";
                case CODIGO_TESTADOR.HP7100: return "HP7100";
                case CODIGO_TESTADOR.GBT7200: return "GBT7200";
                case CODIGO_TESTADOR.LCT7300: return "LCT7300";
                case CODIGO_TESTADOR.HG371: return "HG371";
                case CODIGO_TESTADOR.HG371TF371: return "HG371TF371";
                case CODIGO_TESTADOR.QUALQUER: return "QUALQUER";
                case CODIGO_TESTADOR.HGF148: return "HGF148";
                case CODIGO_TESTADOR.LGI3000: return "LGI3000";
                default: return "DESCONHECIDO";
            }
        }

        /// <summary>
        /// Only these three exact, case-sensitive names map to a code. Any other name, including
        /// LGI2000, gives 0, which is not a CODIGO_TESTADOR value.
        /// </summary>
        public static Byte Converte_Nome_Em_Codigo_Equipamento(String equipamento)
        {
            // Reverses Nome_Modelo_Equipamento for these names only. For example, "HG371" gives
            // CODIGO_TESTADOR.HG371, which maps back to "HG371".
            if (equipamento == "HGF148")
                return CODIGO_TESTADOR.HGF148;
            else if (equipamento == "HG371")
                return CODIGO_TESTADOR.HG371;
            else if (equipamento == "HG371TF371")
                return CODIGO_TESTADOR.HG371TF371;
            else
                return 0x0000;
        }
    }
}
