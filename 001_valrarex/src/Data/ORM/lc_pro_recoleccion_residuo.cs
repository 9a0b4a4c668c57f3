/*
 * Holds one waste item of a collection, identified by company, collection code and waste code. It
 * stores quantity, unit symbol, segregation quality, type, date, location, time, vehicle and a
 * sync flag.
 */
using System;


using SQLite; //PrimaryKey, AutoIncrement


namespace valrarex.Data.ORM
{
    public class lc_pro_recoleccion_residuo : lc_tabla_base
    {
        //... Columnas de tabla

        [PrimaryKey]
        public string cod_empresa { get; set; }

        [PrimaryKey]
        public string cod_recoleccion { get; set; }

        [PrimaryKey]
        public string cod_residuo { get; set; }

        /// <summary>
        /// can_residuo is a decimal quantity whose unit comes from sim_medida. For example, 12.5
        /// with sim_medida "kg" reads as twelve and a half kilograms.
        /// </summary>
        public decimal can_residuo { get; set; }

        public string nom_residuo { get; set; }

        public string com_residuo { get; set; }

        public string cal_segregacion { get; set; }

        public string tipo { get; set; }

        /// <summary>
        /// fec_recoleccion is a DateTime here but a string on lc_pro_recoleccion, so copying
        /// between them needs a conversion.
        /// </summary>
        public DateTime fec_recoleccion { get; set; }

        public string nom_ubicacion { get; set; }

        public string hora { get; set; }

        public string sim_medida { get; set; }

        public string cod_vehiculo { get; set; }

        public string nom_vehiculo { get; set; }

        public bool sincronizado { get; set; }



    }
}
