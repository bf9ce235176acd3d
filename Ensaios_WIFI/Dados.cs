/*
 * Plain data holders with no behavior of their own. Dados groups counts, order values, a final
 * result, text fields, integer tf_ values and two lists of measurements, whose elements are
 * HPMedida and GBMedida records of numeric readings.
 */
using System.Collections.Generic;
using Serilog;

namespace Ensaios_WIFI
{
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
        /// <summary>
        /// Nothing here links the length of either list to the matching quant_medidas count, and
        /// both lists stay null until assigned.
        /// </summary>
        public List<HPMedida> hp_medidas { get; set; }
        public List<GBMedida> gb_medidas { get; set; }
        public int tf_habilitado { get; set; }
        public int tf_v { get; set; }
        public int tf_i { get; set; }
        public int tf_pap { get; set; }
        public int tf_pat { get; set; }
        public int tf_fp { get; set; }
        public int tf_result { get; set; }
    }
    public class HPMedida
    {
        public int tensao {get;set;}
        /// <summary>
        /// This is the only reading stored as a double; every other reading is an int.
        /// </summary>
        public double corrente {get;set;}
        public int resultado {get;set;}
    }
    public class GBMedida
    {
        public int corrente {get;set;}
        public int resistencia {get;set;}
        public int resultado {get;set;}
    }
}
