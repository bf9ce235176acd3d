using System.Collections.Generic;

namespace Ensaios_WIFI
{
    /// <summary>
    /// Um arquivo de ensaio (JSON): os dados gerais (marcadores CONFIG_DADOS_GERAIS) e os pares
    /// marcador/valor de CONFIG_HGF enviados ao testador. Um marcador que se repete (limites de HP e
    /// de GB) vale para o k-ésimo teste na k-ésima vez que aparece.
    /// </summary>
    public class Configuracao_ensaio
    {
        public List<Cmarcador_e_valor> dados_gerais { get; set; } = new List<Cmarcador_e_valor>();
        public List<Cmarcador_e_valor> configuracao { get; set; } = new List<Cmarcador_e_valor>();

        // retorna o valor do marcador nos dados gerais, "" quando não existe
        public string busca_valor_por_marcador_dados_gerais(byte marcador)
        {
            return busca_valor(dados_gerais, marcador);
        }

        public void altera_valor_dados_gerais(byte marcador, string valor)
        {
            altera_valor(dados_gerais, marcador, valor);
        }

        public void altera_valor_configuracao(byte marcador, string valor)
        {
            altera_valor(configuracao, marcador, valor);
        }

        /// <summary>
        /// Null quando não há limites de HP (marcador 11). Os limites levam o prefixo "n_", como os
        /// valores do testador, porque quem os apresenta separa o valor no '_'.
        /// </summary>
        public HGF_Configuracao_HP busca_ensaios_HP()
        {
            List<string> vmin = busca_valores(configuracao, CONFIG_HGF.config_medida_hp_v_min);
            List<string> vmax = busca_valores(configuracao, CONFIG_HGF.config_medida_hp_v_max);
            List<string> ifalha = busca_valores(configuracao, CONFIG_HGF.config_medida_hp_ifalha);
            if (vmin.Count == 0) return null;

            HGF_Configuracao_HP hp = new HGF_Configuracao_HP();
            hp.tempo = busca_valor(configuracao, CONFIG_HGF.hp_tempo);
            hp.valores = new HGF_Configuracao_HP_Valor[vmin.Count];
            for (int k = 0; k < vmin.Count; k++)
            {
                hp.valores[k] = new HGF_Configuracao_HP_Valor();
                hp.valores[k].vmin = "n_" + vmin[k];
                hp.valores[k].vmax = "n_" + valor_k(vmax, k);
                hp.valores[k].ifalha = "n_" + valor_k(ifalha, k);
            }
            return hp;
        }

        // Null quando não há corrente de GB configurada (marcador 7).
        public HGF_Configuracao_GB busca_ensaios_GB()
        {
            List<string> corrente = busca_valores(configuracao, CONFIG_HGF.gb_corrente);
            List<string> r_max = busca_valores(configuracao, CONFIG_HGF.gb_r_max);
            if (corrente.Count == 0) return null;

            HGF_Configuracao_GB gb = new HGF_Configuracao_GB();
            gb.tempo = busca_valor(configuracao, CONFIG_HGF.gb_tempo);
            gb.valores = new HGF_Configuracao_GB_Valor[corrente.Count];
            for (int k = 0; k < corrente.Count; k++)
            {
                gb.valores[k] = new HGF_Configuracao_GB_Valor();
                gb.valores[k].i = corrente[k];
                gb.valores[k].r = valor_k(r_max, k);
            }
            return gb;
        }

        // Null quando o TF não está habilitado (marcador 17 ausente ou "0").
        public HGF_Configuracao_TF busca_ensaios_TF()
        {
            string habilitado = busca_valor(configuracao, CONFIG_HGF.tf_habilitado);
            if (habilitado == "" || habilitado == "0") return null;

            HGF_Configuracao_TF tf = new HGF_Configuracao_TF();
            tf.tempo = busca_valor(configuracao, CONFIG_HGF.tf_tempo);
            tf.vlim = busca_valor(configuracao, CONFIG_HGF.tf_vlim);
            tf.ilim = busca_valor(configuracao, CONFIG_HGF.tf_ilim);
            tf.vmin = busca_valor(configuracao, CONFIG_HGF.tf_vmin);
            tf.vmax = busca_valor(configuracao, CONFIG_HGF.tf_vmax);
            tf.imin = busca_valor(configuracao, CONFIG_HGF.tf_imin);
            tf.imax = busca_valor(configuracao, CONFIG_HGF.tf_imax);
            tf.papmin = busca_valor(configuracao, CONFIG_HGF.tf_papmin);
            tf.papmax = busca_valor(configuracao, CONFIG_HGF.tf_papmax);
            tf.patmin = busca_valor(configuracao, CONFIG_HGF.tf_patmin);
            tf.patmax = busca_valor(configuracao, CONFIG_HGF.tf_patmax);
            tf.fpmin = busca_valor(configuracao, CONFIG_HGF.tf_fpmin);
            tf.fpmax = busca_valor(configuracao, CONFIG_HGF.tf_fpmax);
            return tf;
        }

        private static List<string> busca_valores(List<Cmarcador_e_valor> lista, byte marcador)
        {
            List<string> valores = new List<string>();
            if (lista == null) return valores;
            foreach (Cmarcador_e_valor par in lista)
                if (par != null && par.Marcador == marcador) valores.Add(par.Valor ?? "");
            return valores;
        }

        private static string busca_valor(List<Cmarcador_e_valor> lista, byte marcador)
        {
            return valor_k(busca_valores(lista, marcador), 0);
        }

        private static string valor_k(List<string> valores, int k)
        {
            return k < valores.Count ? valores[k] : "";
        }

        // altera o primeiro par do marcador, ou inclui um par novo no fim
        private static void altera_valor(List<Cmarcador_e_valor> lista, byte marcador, string valor)
        {
            foreach (Cmarcador_e_valor par in lista)
            {
                if (par != null && par.Marcador == marcador)
                {
                    par.Valor = valor;
                    return;
                }
            }
            lista.Add(new Cmarcador_e_valor(marcador, valor));
        }
    }

    public class HGF_Configuracao_HP
    {
        public string tempo;
        public HGF_Configuracao_HP_Valor[] valores;
    }

    public class HGF_Configuracao_HP_Valor
    {
        public string vmin;
        public string vmax;
        public string ifalha;
    }

    public class HGF_Configuracao_GB
    {
        public string tempo;
        public HGF_Configuracao_GB_Valor[] valores;
    }

    public class HGF_Configuracao_GB_Valor
    {
        public string i;
        public string r;
    }

    public class HGF_Configuracao_TF
    {
        public string tempo, vlim, ilim, vmin, vmax, imin, imax, papmin, papmax, patmin, patmax, fpmin, fpmax;
    }
}
