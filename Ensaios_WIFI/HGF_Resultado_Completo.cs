namespace Ensaios_WIFI
{
    /// <summary>
    /// Resultado de um ensaio HGF separado por teste, com a configuração de cada teste quando o
    /// ensaio foi enviado por este programa (Resultado_Final.hgf_busca_resultado_completo).
    /// </summary>
    public class HGF_Resultado_Completo
    {
        public string descricao;
        public HGF_Resultado_HP[] resultado_HP;
        public HGF_Resultado_GB[] resultado_GB;
        public HGF_Resultado_TF resultado_TF;
        public HGF_Configuracao_HP configuracao_HP;
        public HGF_Configuracao_GB configuracao_GB;
        public HGF_Configuracao_TF configuracao_TF;
    }

    public class HGF_Resultado_HP
    {
        public string v;
        public string i;
        public string resultado;
    }

    public class HGF_Resultado_GB
    {
        public string i;
        public string r;
        public string resultado;
    }

    public class HGF_Resultado_TF
    {
        public string habilitado;
        public string resultado;
        public string v;
        public string i;
        public string pap;
        public string pat;
        public string fp;
    }
}
