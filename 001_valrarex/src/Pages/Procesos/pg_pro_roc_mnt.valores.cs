/*
 * Event handlers for a page's behaviour list: they copy values typed into Entry fields, and the
 * tick state of CheckBoxes, into the matching item of the shared list
 * VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento. A control is tied to its item only by a string
 * property: Placeholder for entries and StyleId for checkboxes. That string is compared with each
 * item's cod_comportamiento. The list's items are changed in place, so every other reader of
 * VarGlobal.pro_roc sees the change at once. VerComportamiento separately checks whether any of
 * five header codes on the same shared object is still blank.
 */
using valrarex.Recursos;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Essentials;
using Newtonsoft.Json;
using SignaturePad.Forms;
using Plugin.Media.Abstractions;
using Plugin.Media;

namespace valrarex.Pages.Procesos
{
    public partial class pg_pro_roc_mnt : ContentPage
    {
        /// <summary>
        /// Returns true when at least one of cod_evaluador, cod_supervisor, cod_compania, cod_area
        /// or cod_lugar is null or empty, and false only when all five hold text. For example, with
        /// only cod_area empty the fourth check sets Ver to true and the fifth is skipped.
        /// </summary>
        private bool VerComportamiento()
        {
            bool Ver = false;

            if (string.IsNullOrEmpty(VarGlobal.pro_roc.cod_evaluador))
            {
                Ver = true;
            }
            // The Ver == false guards only skip checks once a blank has been found, so the result
            // equals an OR of the five IsNullOrEmpty tests.
            if (string.IsNullOrEmpty(VarGlobal.pro_roc.cod_supervisor) && Ver == false)
            {
                Ver = true;
            }
            if (string.IsNullOrEmpty(VarGlobal.pro_roc.cod_compania) && Ver == false)
            {
                Ver = true;
            }
            if (string.IsNullOrEmpty(VarGlobal.pro_roc.cod_area) && Ver == false)
            {
                Ver = true;
            }
            if (string.IsNullOrEmpty(VarGlobal.pro_roc.cod_lugar) && Ver == false)
            {
                Ver = true;
            }
            return Ver;
        }
        /// <summary>
        /// Stores the typed number into num_compseguro of the item whose code equals the Entry's
        /// Placeholder.
        /// </summary>
        void EdValComSeg_Completed(object sender, EventArgs e)
        {
            // The Placeholder acts as the lookup key, so the page must set it to the item's
            // cod_comportamiento for the value to land anywhere.
            string variable = ((Entry)sender).Placeholder;
            string valor = ((Entry)sender).Text;
            // Empty or null text counts as 0, so clearing the field resets the stored value to 0
            // instead of keeping the old one.
            if (string.IsNullOrEmpty(valor)) { valor = "0"; }

            // Text that is not a whole number, such as "3a" or a value beyond int range, makes the
            // handler return with nothing stored, so the previous value stays. "-2" parses and is
            // stored as is.
            if (!int.TryParse(valor, out int num_compseguro)) { return; }

            // lst_item refers to the same list object, not a copy, so the assignments in the loop
            // change the shared items directly.
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            // The loop does not stop at the first match, so every item sharing the code gets the
            // value. With no match, nothing changes.
            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_compseguro = num_compseguro;
                }
            }
            // The empty list is overwritten on the next line, so the property ends up holding the
            // same list instance it held before the handler ran.
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as EdValComSeg_Completed but writes num_bajo. Blank text gives 0
        /// and unparsable text leaves the old value.
        /// </summary>
        void EdValPreBaj_Completed(object sender, EventArgs e)
        {
            string variable = ((Entry)sender).Placeholder;
            string valor = ((Entry)sender).Text;
            if (string.IsNullOrEmpty(valor)) { valor = "0"; }

            if (!int.TryParse(valor, out int num_bajo)) { return; }

            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_bajo = num_bajo;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as EdValComSeg_Completed but writes num_medio for the item whose
        /// code matches the Placeholder.
        /// </summary>
        void EdValPreMed_Completed(object sender, EventArgs e)
        {
            string variable = ((Entry)sender).Placeholder;
            string valor = ((Entry)sender).Text;
            if (string.IsNullOrEmpty(valor)) { valor = "0"; }

            if (!int.TryParse(valor, out int num_medio)) { return; }

            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_medio = num_medio;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as EdValComSeg_Completed but writes num_alto for the item whose
        /// code matches the Placeholder.
        /// </summary>
        void EdValPreAlt_Completed(object sender, EventArgs e)
        {
            string variable = ((Entry)sender).Placeholder;
            string valor = ((Entry)sender).Text;
            if (string.IsNullOrEmpty(valor)) { valor = "0"; }

            if (!int.TryParse(valor, out int num_alto)) { return; }

            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_alto = num_alto;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as EdValComSeg_Completed but writes num_noaplica for the item
        /// whose code matches the Placeholder.
        /// </summary>
        void EdValNoApl_Completed(object sender, EventArgs e)
        {
            string variable = ((Entry)sender).Placeholder;
            string valor = ((Entry)sender).Text;
            if (string.IsNullOrEmpty(valor)) { valor = "0"; }

            if (!int.TryParse(valor, out int num_noaplica)) { return; }

            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_noaplica = num_noaplica;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }

        /// <summary>
        /// Records this checkbox's state in num_a1 of the item whose code equals the checkbox's
        /// StyleId. StyleId, not the event argument, supplies the key, so each checkbox must carry
        /// its item's code there.
        /// </summary>
        void OnChkA1CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            string variable = ((CheckBox)sender).StyleId;
            // The state is read from the control itself rather than from e.Value. Both give the
            // new state once the event fires.
            bool estado = ((CheckBox)sender).IsChecked;
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    // Stored as an integer flag. For example, ticking the box for an item stores
                    // 1, and unticking it stores 0 again.
                    lst_item[z].num_a1 = estado ? 1:0;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as OnChkA1CheckedChanged but writes the 1 or 0 flag into num_a2.
        /// </summary>
        void OnChkA2CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            string variable = ((CheckBox)sender).StyleId;
            bool estado = ((CheckBox)sender).IsChecked;
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_a2 = estado ? 1 : 0;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as OnChkA1CheckedChanged but writes the 1 or 0 flag into num_a3.
        /// </summary>
        void OnChkA3CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            string variable = ((CheckBox)sender).StyleId;
            bool estado = ((CheckBox)sender).IsChecked;
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_a3 = estado ? 1 : 0;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as OnChkA1CheckedChanged but writes the 1 or 0 flag into num_a4.
        /// </summary>
        void OnChkA4CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            string variable = ((CheckBox)sender).StyleId;
            bool estado = ((CheckBox)sender).IsChecked;
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_a4 = estado ? 1 : 0;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as OnChkA1CheckedChanged but writes the 1 or 0 flag into num_a5.
        /// </summary>
        void OnChkA5CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            string variable = ((CheckBox)sender).StyleId;
            bool estado = ((CheckBox)sender).IsChecked;
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_a5 = estado ? 1 : 0;
                }
            }
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }
        /// <summary>
        /// Follows the same steps as OnChkA1CheckedChanged but writes the 1 or 0 flag into num_a6.
        /// </summary>
        void OnChkA6CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            string variable = ((CheckBox)sender).StyleId;
            bool estado = ((CheckBox)sender).IsChecked;
            List<Data.ORM.lc_pro_roc_comportamiento> lst_item = VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento;

            // Every item whose code matches StyleId is updated. An unmatched StyleId leaves the
            // list untouched.
            for (int z = 0; z < lst_item.Count; z++)
            {
                if (variable == lst_item[z].cod_comportamiento)
                {
                    lst_item[z].num_a6 = estado ? 1 : 0;
                }
            }
            // As in the other handlers, the temporary empty list is replaced at once by the
            // original instance, which keeps the items just changed.
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = new List<Data.ORM.lc_pro_roc_comportamiento>();
            VarGlobal.pro_roc.lst_lc_pro_roc_comportamiento = lst_item;
        }

    }
}
