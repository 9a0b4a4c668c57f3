/*
 * Declares part of the pg_factores page: two string fields and a private data type with one public
 * settable property per value, holding strings, ints and decimals, with no logic of its own.
 */
using Newtonsoft.Json;
using Plugin.Iconize;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace valrarex.Pages
{
    public partial class pg_factores : ContentPage
    {
        String mCodPer;
        String nMenAlr;
        /// <summary>
        /// Nested and private, so only pg_factores can use it; a new instance holds null strings
        /// and zero numbers until each property is set.
        /// </summary>
        private class lc_rep_factorclave
        {
            public string cod_empresa { set; get; }
            public string cod_personal { set; get; }
            public string cod_periodo { set; get; }
            public string cod_factorclave { set; get; }
            public string nom_factorclave { set; get; }
            public string abr_factorclave { set; get; }
            public int pco_factorclave { set; get; }
            public string sim_medida { set; get; }
            public string col_desempeno { set; get; }
            public string nom_desempeno { set; get; }
            public string ico_desempeno { set; get; }
            public string ico_tendencia { set; get; }
            public string col_tendencia { set; get; }
            /// <summary>
            /// Each decimal here has a same-named int property with an i prefix, but they are
            /// separate auto-properties, so setting one never updates the other.
            /// </summary>
            public decimal val_min { set; get; }
            public decimal val_sat { set; get; }
            public decimal val_sob { set; get; }
            public decimal v00_factorclave { set; get; }
            public int int_etiqueta { set; get; }
            public int int_contenido { set; get; }
            public int ival_min { set; get; }
            public int ival_sat { set; get; }
            public int ival_sob { set; get; }
            public int iv00_factorclave { set; get; }
        }

    }
}
