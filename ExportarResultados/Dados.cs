/*
 * Plain property holders for one test record. Dados carries the HP and GB measurement counts and
 * order, the final result, date, id and description, and the TF values. Each HP or GB reading sits
 * in an HPMedida or GBMedida list entry. Nothing is initialized here, so both lists stay null
 * until assigned.
 */
using Serilog;
using System.Collections.Generic;

namespace ExportarResultados
{
    #region Dados
    public class Dados
    {
        public int gb_quant_medidas { get; set; }
        public int hp_quant_medidas { get; set; }
        public int gb_ordem { get; set; }
        public int hp_ordem { get; set; }
        public int resultado_final { get; set; }
        public string data { get; set; }
        public string id { get; set; }
        public string descricao { get; set; }
        public List<HPMedida> hp_medidas { get; set; }
        public List<GBMedida> gb_medidas { get; set; }

        //TF
        public int tf_habilitado { get; set; }
        public int tf_v { get; set; }
        public int tf_i { get; set; }
        public int tf_pap { get; set; }
        public int tf_pat { get; set; }
        public int tf_fp { get; set; }
        public int tf_result { get; set; }
    }
    #endregion
    public class HPMedida
    {
        public int tensao { get; set; }
        /// <summary>
        /// The only non-integer measurement field in these classes.
        /// </summary>
        public double corrente { get; set; }
        public int resultado { get; set; }
    }
    public class GBMedida
    {
        public int corrente { get; set; }
        public int resistencia { get; set; }
        public int resultado { get; set; }
    }
}
