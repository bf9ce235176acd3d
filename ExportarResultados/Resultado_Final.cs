/*
 * Parses a result packet into an ordered list of marker and value pairs and answers queries over
 * that list. extrair_resultado has to run first, since every lookup returns empty text or null
 * while resultado is null, as it is after construction. Lookups scan in packet order and stop at
 * the first null entry. The HP and GB builders put the k-th reading of each kind into slot k, and
 * the TF builder keeps the last value per marker. hgf_busca_resultado_completo joins these results
 * with configuracao when one has been set.
 */
using System.Collections.Generic;

namespace ExportarResultados
{
    #region Resultado_Final_Dados

    public class Resultado_Final
    {
        #region Atributo
        public Configuracao_ensaio configuracao { get; set; }
        public List<Cmarcador_e_valor> resultado { get; set; }
        #endregion

        #region Construtor
        public Resultado_Final()
        {
            configuracao = null;
            resultado = null;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Reads fields from index 3 onward. Each field is an optional ';' (byte 59), one marker
        /// byte, then value bytes up to the next ';', CR, LF or the packet end. For bytes
        /// x,x,x,3,'1','2',';',5,'A','B',13 it yields (3,"12") and (5,"AB"), stopping at the 13.
        /// </summary>
        public void extrair_resultado(byte[] pacote)
        {
            resultado = new List<Cmarcador_e_valor>();
            byte marcador;
            // Reused for every field, and caps a value at 21 copied bytes.
            byte[] buffer = new byte[21];
            int inicio = 3;
            while (inicio < pacote.Length)
            {
                // Only one ';' is skipped here, so a second one in a row would be read as a
                // marker.
                if (pacote[inicio] == 59)
                    inicio++;
                // Stops when the packet ends on a ';'.
                if (inicio >= pacote.Length)
                    break;
                // CR or LF where a marker is expected ends parsing; any other byte, including 0,
                // becomes the marker.
                if ((pacote[inicio] == 13) || (pacote[inicio] == 10))
                    break;
                else
                    marcador = pacote[inicio++];

                for (int i = 0; i < buffer.Length; i++)
                {
                    // Writing 0 at the stop point hides bytes left from a longer earlier value. A
                    // value filling all 21 bytes needs no 0, because extrai_valor also stops at
                    // the buffer end.
                    if ((inicio >= pacote.Length) || (pacote[inicio] == ';') || (pacote[inicio] == 13) || (pacote[inicio] == 10))
                    {
                        buffer[i] = 0;
                        break;
                    }
                    buffer[i] = pacote[inicio];
                    inicio++;
                }
                string valor = extrai_valor(marcador, buffer);
                resultado.Add(new Cmarcador_e_valor(marcador, valor));
            }
            // A packet with no fields, such as one of three bytes or fewer, leaves resultado null,
            // the state every lookup reports as no data.
            if (resultado.Count == 0 || resultado[0] == null)
                resultado = null;
        }
        /// <summary>
        /// Turns a field's bytes into text. The model marker uses only buffer[0] and maps it to a
        /// name; every other marker copies bytes until the first 0 or the end of the buffer.
        /// </summary>
        private string extrai_valor(byte marcador, byte[] buffer)
        {
            string s = "";
            if (marcador == Marcador_Resultado_Padrao.MODELO_EQUIPAMENTO) //Modelo de Equipamento
                s += Utils.Nome_Modelo_Equipamento(buffer[0]);
            else
            {
                // Each byte becomes the char with the same code, so bytes 128 to 255 map to U+0080
                // to U+00FF.
                for (int i = 0; ((i < buffer.Length) && (buffer[i] != 0)); i++)
                    s += ((char)buffer[i]).ToString();
            }
            return s;
        }
        /// <summary>
        /// Returns the first match's value. No data, no match, or reaching a null entry all give
        /// "", which cannot be told apart from a field whose value was empty.
        /// </summary>
        public string busca_valor_por_marcador(byte marcador)
        {
            if (resultado == null)
                return "";
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    return "";
                if (resultado[i].Marcador == marcador)
                    return resultado[i].Valor;
            }
            return "";
        }
        /// <summary>
        /// Builds a summary such as " 3 HP; 2 GB; TF;"; TF appears only when its enabled value is
        /// not "0". Empty when resultado is null.
        /// </summary>
        public string busca_tipos_ensaios_realizados()
        {
            string s = "";
            if (resultado == null)
                return s;
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                // Counts are copied as text without parsing, and labels follow packet order, so GB
                // sent before HP yields " 2 GB; 3 HP;".
                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_QUANTIDADE_MEDIDAS)
                    s += (" " + resultado[i].Valor + " HP;");
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_QUANTIDADE_MEDIDAS)
                    s += (" " + resultado[i].Valor + " GB;");
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_HABILITADO)
                    if(resultado[i].Valor !="0")
                        s += " TF;";
            }
            return s;
        }
        /// <summary>
        /// Appends every HP, GB and TF result value followed by ';' in packet order, whatever its
        /// content; HP results "1" and "0" with a TF result "1" give "1;0;1;".
        /// </summary>
        public string busca_testes_reprovados()
        {
            string s = "";
            if (resultado == null)
                return s;
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO)
                    s += (resultado[i].Valor + ";");
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO)
                    s += (resultado[i].Valor + ";");                
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO)
                    s += (resultado[i].Valor + ";");
            }
            return s;
        }
        /// <summary>
        /// Each part is built independently and may be null; the configuration parts are left
        /// unassigned here when configuracao is null.
        /// </summary>
        public HGF_Resultado_Completo hgf_busca_resultado_completo()
        {
            HGF_Resultado_Completo resultado_completo = new HGF_Resultado_Completo();
            resultado_completo.descricao = hgf_descricao();
            resultado_completo.resultado_HP = hgf_hp_busca_resultados();
            resultado_completo.resultado_GB = hgf_gb_busca_resultados();
            resultado_completo.resultado_TF = hgf_tf_busca_resultados();
            if (configuracao != null)
            {
                resultado_completo.configuracao_HP = configuracao.busca_ensaios_HP();
                resultado_completo.configuracao_GB = configuracao.busca_ensaios_GB();
                resultado_completo.configuracao_TF = configuracao.busca_ensaios_TF();
            }
            return resultado_completo;
        }
        /// <summary>
        /// Sizes the array from the value of the first HP quantity marker, which must parse to a
        /// positive int; otherwise the method returns null.
        /// </summary>
        public HGF_Resultado_HP[] hgf_hp_busca_resultados()
        {
            if (resultado == null)
                return null;
            string valor = ""; int n;
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_QUANTIDADE_MEDIDAS)
                {
                    valor = resultado[i].Valor;
                    break;
                }
            }
            if (string.IsNullOrEmpty(valor))
                return null;
            if (valor == "0")
                return null;
            if (!int.TryParse(valor, out n))
                return null;
            if (n <= 0)
                return null;
            // Caps the slot count at the number of pairs, so a count such as "999" cannot allocate
            // more slots than the packet could fill.
            if (n > resultado.Count)
                n = resultado.Count;
            HGF_Resultado_HP[] ret_hp = new HGF_Resultado_HP[n];
            for (int i = 0; i < n; i++)
                ret_hp[i] = new HGF_Resultado_HP();
            // Separate counters put the k-th voltage, current and result into slot k however they
            // interleave. With a count of 2 and markers 11,12,9,11,12,9, each triple fills one
            // slot. A third voltage would be dropped, and a missing reading leaves its field
            // unset.
            int i_v = 0, i_i = 0, i_result = 0;
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO_TENSAO)
                {
                    if (i_v < n)
                        ret_hp[i_v++].v = resultado[i].Valor;
                }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO_CORRENTE)
                {
                    if (i_i < n)
                        ret_hp[i_i++].i = resultado[i].Valor;
                }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO)
                {
                    if (i_result < n)
                        ret_hp[i_result++].resultado = resultado[i].Valor;
                }
            }
            return ret_hp;
        }
        /// <summary>
        /// Same steps as hgf_hp_busca_resultados, reading the count from marker 15 and filling
        /// current, resistance and result from markers 17, 18 and 16.
        /// </summary>
        public HGF_Resultado_GB[] hgf_gb_busca_resultados()
        {
            if (resultado == null)
                return null;
            string valor = ""; int n;
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_QUANTIDADE_MEDIDAS)
                {
                    valor = resultado[i].Valor;
                    break;
                }
            }
            if (string.IsNullOrEmpty(valor))
                return null;
            if (valor == "0")
                return null;
            if (!int.TryParse(valor, out n))
                return null;
            if (n <= 0)
                return null;
            if (n > resultado.Count)
                n = resultado.Count;
            HGF_Resultado_GB[] ret_gb = new HGF_Resultado_GB[n];
            for (int i = 0; i < n; i++)
                ret_gb[i] = new HGF_Resultado_GB();
            int i_i = 0, i_r = 0, i_result = 0;
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO_CORRENTE)
                {
                    if (i_i < n)
                        ret_gb[i_i++].i = resultado[i].Valor;
                }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO_RESISTENCIA)
                {
                    if (i_r < n)
                        ret_gb[i_r++].r = resultado[i].Valor;
                }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO)
                {
                    if (i_result < n)
                        ret_gb[i_result++].resultado = resultado[i].Valor;
                }
            }
            return ret_gb;
        }
        /// <summary>
        /// Later duplicates overwrite earlier ones, so the last value per marker wins, unlike the
        /// slot-by-slot HP and GB builders.
        /// </summary>
        public HGF_Resultado_TF hgf_tf_busca_resultados()
        {
            if (resultado == null)
                return null;
            HGF_Resultado_TF resultado_tf = new HGF_Resultado_TF();
            resultado_tf.habilitado = "0";
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_HABILITADO)
                    resultado_tf.habilitado = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO)
                    resultado_tf.resultado = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_V)
                    resultado_tf.v = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_I)
                    resultado_tf.i = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_PAP)
                    resultado_tf.pap = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_PAT)
                    resultado_tf.pat = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_FP)
                    resultado_tf.fp = resultado[i].Valor;
            }
            // habilitado starts at "0", so a packet with no TF_HABILITADO marker, or with the
            // value "0", gives null; any other text, even "00", counts as enabled.
            if (resultado_tf.habilitado == "0")
                return null;
            return resultado_tf;
        }
        /// <summary>
        /// Empty when resultado is null, like busca_valor_por_marcador.
        /// </summary>
        public string hgf_descricao()
        {
            if (resultado == null)
                return "";
            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null)
                    return "";
                if (resultado[i].Marcador == Marcador_Resultado_HGF.DESCRICAO)
                    return resultado[i].Valor;
            }
            return "";
        }
        #endregion
    }
    #endregion
}
