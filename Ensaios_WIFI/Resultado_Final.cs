/*
 * Decodes a result packet made of one-byte markers and short text values into a list, then answers
 * lookups over that list. extrair_resultado must run first: it fills resultado, or sets it to null
 * when no field was found. The lookup methods read only that list and return "" or null while it
 * is null, and they stop at the first null entry. The hgf_ methods group entries by marker into
 * HP, GB and TF objects, and hgf_busca_resultado_completo combines them with the configuracao
 * property when that has been set.
 */
using System;
using System.Collections.Generic;

namespace Ensaios_WIFI
{
    public class Resultado_Final
    {
        /// <summary>
        /// Set from outside; only hgf_busca_resultado_completo reads it, and it skips the
        /// configuration parts when this is null.
        /// </summary>
        public Configuracao_ensaio configuracao { get; set; }
        /// <summary>
        /// Entries in packet order; null until extrair_resultado finds at least one field.
        /// </summary>
        public List<Cmarcador_e_valor> resultado { get; set; }

        public Resultado_Final()
        {
            configuracao = null;
            resultado = null;
        }

        public void extrair_resultado(byte[] pacote)
        {
            // Each call replaces the previous list, so entries from an earlier packet are not
            // kept.
            resultado = new List<Cmarcador_e_valor>();

            Byte Marcador;
            // Reused for every field; a value is capped at 21 bytes, and a 0 byte written after a
            // shorter value marks its end for extrai_valor.
            Byte[] valor = new Byte[21];
            // Parsing starts at index 3, skipping the first three bytes. For example, bytes
            // x,x,x,'A','1','2',';','B','5',CR give marker 'A' with "12" and marker 'B' with "5".
            // A packet of 3 bytes or fewer yields no entries, so resultado ends up null.
            int pos = 3;

            while (pos < pacote.Length)
            {
                // Only one ';' (59) is skipped before a marker; a field that starts with a second
                // ';' takes that ';' as its marker byte.
                if (pacote[pos] == 59) pos++;
                // CR (13) or LF (10) ends the whole packet, not just the current field.
                if (pos >= pacote.Length || pacote[pos] == 13 || pacote[pos] == 10) break;

                Marcador = pacote[pos++];

                for (int i = 0; i < valor.Length; i++)
                {
                    // A value stops at ';', CR, LF or the end of the packet, and none of these is
                    // consumed here. A value longer than 21 bytes is cut, and its 22nd byte
                    // becomes the next marker, because the outer loop resumes there with no ';' to
                    // skip.
                    if ((pos >= pacote.Length) || (pacote[pos] == 59) || (pacote[pos] == 0x0D) || (pacote[pos] == 10))
                    {
                        // The zero terminator keeps stale bytes from a longer earlier value from
                        // being read; a marker followed directly by ';' gets the value "".
                        valor[i] = 0;
                        break;
                    }
                    else
                    {
                        valor[i] = pacote[pos];
                        pos++;
                    }
                }

                String valor_texto = extrai_valor(Marcador, valor);
                resultado.Add(new Cmarcador_e_valor(Marcador, valor_texto));
            }

            if (resultado.Count == 0 || resultado[0] == null) resultado = null;
        }

        private String extrai_valor(byte marcador, Byte[] buffer)
        {
            String valor = "";

            if (marcador == Marcador_Resultado_Padrao.MODELO_EQUIPAMENTO)
            {
                // For the equipment-model marker only the first value byte is used, converted by
                // Utils.Nome_Modelo_Equipamento instead of being read as text.
                valor += Utils.Nome_Modelo_Equipamento(buffer[0]);
            }
            else
            {
                for (int i = 0; i < buffer.Length; i++)
                {
                    if (buffer[i] == 0) break;
                    // Each byte becomes one char with the same code, so bytes above 127 become
                    // U+0080 to U+00FF characters and are not decoded as UTF-8.
                    valor += ((char)buffer[i]).ToString();
                }
            }

            return valor;
        }

        // retorna o valor correspondente ao marcador
        public String busca_valor_por_marcador_resultado(byte marcador)
        {
            // Returns the value of the first matching entry, and "" when there is no list, no
            // match, or a null entry before the match.
            if (resultado == null) return "";

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) return "";
                if (resultado[i].Marcador == marcador) return resultado[i].Valor;
            }

            return "";
        }

        /// <summary>
        /// Empty when nothing was parsed. For markers 8="2", 15="1" and 19="1" it returns
        /// " 2 HP; 1 GB; TF;". TF is left out when marker 19 is "0".
        /// </summary>
        public String busca_tipos_ensaios_realizados()
        {
            String str = "";
            if (resultado == null) return str;

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;

                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_QUANTIDADE_MEDIDAS) str = str + " " + resultado[i].Valor + " HP;";
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_QUANTIDADE_MEDIDAS) str = str + " " + resultado[i].Valor + " GB;";
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_HABILITADO) { if (resultado[i].Valor != "0") str = str + " TF;"; }
            }

            return str;
        }

        /// <summary>
        /// Joins the values of markers 9, 16 and 20 in packet order, each followed by ';'. Like the
        /// method above, it is empty when nothing was parsed.
        /// </summary>
        public String busca_testes_reprovados()
        {
            String str = "";
            if (resultado == null) return str;

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;

                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO) str = str + resultado[i].Valor + ";";
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO) str = str + resultado[i].Valor + ";";
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO) str = str + resultado[i].Valor + ";";
            }

            return str;
        }

        public HGF_Resultado_Completo hgf_busca_resultado_completo()
        {
            // Each part is computed on its own, so HP, GB or TF may be null while the others are
            // filled, and descricao is "" when the packet has no description.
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

        public HGF_Resultado_HP[] hgf_hp_busca_resultados()
        {
            if (resultado == null) return null;

            String num_ensaios = "";

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_QUANTIDADE_MEDIDAS)
                {
                    num_ensaios = resultado[i].Valor;
                    break;
                }
            }

            // The first HP count entry sets the array size; a count that is missing, empty, "0",
            // non-numeric or negative gives null instead of an empty array.
            if (string.IsNullOrEmpty(num_ensaios)) return null;
            if (num_ensaios == "0") return null;

            if (!int.TryParse(num_ensaios, out int num_hp)) return null;
            if (num_hp <= 0) return null;

            HGF_Resultado_HP[] resultado_HP = new HGF_Resultado_HP[num_hp];
            for (int i = 0; i < num_hp; i++) resultado_HP[i] = new HGF_Resultado_HP();

            // Separate cursors for voltage, current and result, so the n-th entry of each marker
            // goes to the n-th test independently. For example, count "2" with voltages
            // "1.5","1.6","1.7" fills two tests and drops "1.7", and with only one current entry,
            // test 2's i is never set.
            int pv = 0;
            int pi = 0;
            int pr = 0;

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO_TENSAO) { if (pv < num_hp) resultado_HP[pv++].v = resultado[i].Valor; }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO_CORRENTE) { if (pi < num_hp) resultado_HP[pi++].i = resultado[i].Valor; }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.HP_RESULTADO) { if (pr < num_hp) resultado_HP[pr++].resultado = resultado[i].Valor; }
            }

            return resultado_HP;
        }

        public HGF_Resultado_GB[] hgf_gb_busca_resultados()
        {
            if (resultado == null) return null;

            String num_ensaios = "";

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_QUANTIDADE_MEDIDAS)
                {
                    num_ensaios = resultado[i].Valor;
                    break;
                }
            }

            if (string.IsNullOrEmpty(num_ensaios)) return null;
            if (num_ensaios == "0") return null;

            if (!int.TryParse(num_ensaios, out int num_gb)) return null;
            if (num_gb <= 0) return null;

            HGF_Resultado_GB[] resultado_GB = new HGF_Resultado_GB[num_gb];
            for (int i = 0; i < num_gb; i++) resultado_GB[i] = new HGF_Resultado_GB();

            // Same positional filling as the HP method, with separate cursors for current,
            // resistance and result.
            int pi = 0;
            int pr = 0;
            int prs = 0;

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;
                if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO_CORRENTE) { if (pi < num_gb) resultado_GB[pi++].i = resultado[i].Valor; }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO_RESISTENCIA) { if (pr < num_gb) resultado_GB[pr++].r = resultado[i].Valor; }
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.GB_RESULTADO) { if (prs < num_gb) resultado_GB[prs++].resultado = resultado[i].Valor; }
            }

            return resultado_GB;
        }

        public HGF_Resultado_TF hgf_tf_busca_resultados()
        {
            if (resultado == null) return null;

            HGF_Resultado_TF resultado_TF = new HGF_Resultado_TF();

            // Defaults to "0" so that a packet without the enabled marker returns null.
            resultado_TF.habilitado = "0";

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) break;

                // Unlike the other lookups, a repeated marker overwrites the earlier value here,
                // so the last occurrence wins.
                if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_HABILITADO) resultado_TF.habilitado = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO) resultado_TF.resultado = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_V) resultado_TF.v = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_I) resultado_TF.i = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_PAP) resultado_TF.pap = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_PAT) resultado_TF.pat = resultado[i].Valor;
                else if (resultado[i].Marcador == Marcador_Resultado_HGF.TF_RESULTADO_FP) resultado_TF.fp = resultado[i].Valor;
            }

            // Any enabled value other than exactly "0", including "", returns the object.
            if (resultado_TF.habilitado == "0") return null;

            return resultado_TF;
        }

        public String hgf_descricao()
        {
            if (resultado == null) return "";

            for (int i = 0; i < resultado.Count; i++)
            {
                if (resultado[i] == null) return "";
                if (resultado[i].Marcador == Marcador_Resultado_HGF.DESCRICAO) return resultado[i].Valor;
            }

            return "";
        }
    }
}
