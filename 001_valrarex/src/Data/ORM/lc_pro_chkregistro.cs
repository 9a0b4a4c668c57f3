/*
 * Row type deriving from lc_tabla_base that gathers the codes, names, texts and tallies of one
 * cod_chkregistro, plus two child lists. Its string codes sit beside their nom_ names, so both are
 * stored rather than looked up. Strings stay null, numbers 0 and flags false until the caller sets
 * them.
 */
using System.Collections.Generic;

namespace valrarex.Data.ORM
{
    public class lc_pro_chkregistro : lc_tabla_base
    {
        public string cod_empresa { get; set; }
        public string cod_unidad { get; set; }
        public string cod_chkregistro { get; set; }
        public string cod_evaluador { get; set; }
        public string nom_evaluador { get; set; }
        public string titulo { get; set; }
        public string nom_tipoubicacion { get; set; }
        public string cod_labor { get; set; }
        public string nom_labor { get; set; }
        public string cod_equipo { get; set; }
        public string nom_equipo { get; set; }
        public string cod_lugar { get; set; }
        public string nom_lugar { get; set; }
        public string cod_chkplantilla { get; set; }
        public string nom_chkplantilla { get; set; }
        public string cod_tipoubicacion { get; set; }
        /// <summary>
        /// Int tallies such as par_chkregistro, cum_chkregistro, noc_chkregistro and
        /// noa_chkregistro start at 0 on a new instance.
        /// </summary>
        public int par_chkregistro { get; set; }
        public string tit_cumple { get; set; }
        public string tit_nocumple { get; set; }
        public string tit_noaplica { get; set; }
        public string tit_chkcontrol { get; set; }
        public string retorno { get; set; }
        public string nom_ubicacion { get; set; }
        /// <summary>
        /// Both flags default to false, so a new record starts with sincronizado and procesando
        /// unset.
        /// </summary>
        public bool sincronizado { get; set; }
        public bool procesando { get; set; }
        /// <summary>
        /// Date and time are plain strings, so their format is whatever the writer stores.
        /// </summary>
        public string fec_chkregistro { get; set; }
        public string des_chkplantilla { get; set; }
        public int cum_chkregistro { get; set; }
        public int noc_chkregistro { get; set; }
        public int noa_chkregistro { get; set; }
        public decimal por_chkregistro { get; set; }
        public decimal val_tmp { get; set; }
        public string ver_cumplimiento { get; set; }
        public string sincr_color { get; set; }
        public string s_color_00 { get; set; }
        public string s_color_01 { get; set; }
        public string ver_ubicacion { get; set; }
        public string cer_chkregistro { get; set; }
        public string hora { get; set; }
        public string eva_personal { get; set; }

        /// <summary>
        /// Both lists are public fields created empty with each instance, so they are never null
        /// unless a caller assigns null.
        /// </summary>
        public List<lc_pro_chkregistro_chkcontrol> lst_lc_pro_chkregistro_chkcontrol = new List<lc_pro_chkregistro_chkcontrol>();
        public List<lc_pro_coordenada> lst_lc_pro_coordenada = new List<lc_pro_coordenada>();
    }
}
