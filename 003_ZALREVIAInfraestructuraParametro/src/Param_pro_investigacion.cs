/*
 * Decides, for a company code string such as "E00009", whether optional fields, tables and
 * sections of the investigation record are enabled, and which captions and menu entries apply.
 * Each method is a static lookup that shares no state with the others. It seeds a result (true for
 * the bool methods, an empty string for the text methods, an empty list for the menu method), lets
 * a switch on the code overwrite it, and returns it, so the methods can be called in any order. A
 * code the switch does not list keeps the seeded value, and so does null. Several bool methods
 * pair with a title method that returns the fixed text "No va" for the codes the bool turns off.
 */
using System.Collections.Generic;

namespace ZALREVIA.Infraestructura.Parametros
{
    public class Param_pro_investigacion
    {
        #region Parámetros AntiCorruptos
        /// <summary>
        /// Returns false only for E00001 and E00009. The fifteen other listed codes, any unlisted
        /// code and null get true. A C# string switch compares exactly and case-sensitively, so
        /// "e00001" matches nothing and also yields true.
        /// </summary>
        public static bool bVerNumTrabajadorAfectado(string sEmpresa)
        {
            // Seeding true makes it the answer for every code the switch omits; the fifteen listed
            // true cases only restate it.
            bool bVerNumTrabajadorAfectado = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerNumTrabajadorAfectado = true;
                    break;
                // These two codes are the only inputs that change the seeded value in this method.
                case "E00001":
                case "E00009":
                    bVerNumTrabajadorAfectado = false;
                    break;
                default:
                    break;
            }
            return bVerNumTrabajadorAfectado;
        }
        /// <summary>
        /// Gives the same result as bVerNumTrabajadorAfectado for every code: false for E00001 and
        /// E00009, true otherwise. The two lists are separate, so keeping them equal takes an edit
        /// in each.
        /// </summary>
        public static bool bVerNumHorasTrabajadas(string sEmpresa)
        {
            bool bVerNumHorasTrabajadas = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerNumHorasTrabajadas = true;
                    break;
                case "E00001":
                case "E00009":
                    bVerNumHorasTrabajadas = false;
                    break;
                default:
                    break;
            }
            return bVerNumHorasTrabajadas;
        }
        /// <summary>
        /// Reverses the two methods above for the listed codes. The fifteen codes in the first
        /// group get false, and E00001 and E00009 get true. There is no default clause, so an
        /// unlisted code keeps the seeded true. For example, "E00017" returns true here even though
        /// it is not one of the two enabled codes.
        /// </summary>
        public static bool bVerCompania(string sEmpresa)
        {
            bool bVerCompania = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerCompania = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerCompania = true;
                    break;
            }
            return bVerCompania;
        }
        /// <summary>
        /// Uses the same table as bVerCompania: true for E00001, E00009 and any unlisted code, and
        /// false for the fifteen other listed codes.
        /// </summary>
        public static bool bVerSupervisor(string sEmpresa)
        {
            bool bVerSupervisor = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerSupervisor = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerSupervisor = true;
                    break;
            }
            return bVerSupervisor;
        }
        /// <summary>
        /// Uses the same partition as bVerCompania and bVerSupervisor: only E00001, E00009 and
        /// unlisted codes come out true.
        /// </summary>
        public static bool bVerGerente(string sEmpresa)
        {
            bool bVerGerente = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerGerente = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerGerente = true;
                    break;
            }
            return bVerGerente;
        }
        /// <summary>
        /// Follows the bVerCompania pattern again: false for the fifteen codes in the first group,
        /// true for E00001, E00009 and anything unlisted.
        /// </summary>
        public static bool bVerTxtTiempo(string sEmpresa)
        {
            bool bVerTxtTiempo = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerTxtTiempo = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerTxtTiempo = true;
                    break;
            }
            return bVerTxtTiempo;
        }
        /// <summary>
        /// Only E00001 turns this off. Every other input, listed or not, returns the seeded true,
        /// so the switch works as a single equality test.
        /// </summary>
        public static bool bVerUbicacion(string sEmpresa)
        {
            bool bVerUbicacion = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bVerUbicacion = false;
                    break;
                default:
                    break;
            }
            return bVerUbicacion;
        }
        /// <summary>
        /// True for E00005, E00015 and any code the switch omits. The sixteen codes in the first
        /// group get false, and that group includes E00017. For example, "E00016" hits the first
        /// group and returns false, while "E00018" matches nothing and returns true.
        /// </summary>
        public static bool bVerUbiEspecifica(string sEmpresa)
        {
            bool bVerUbiEspecifica = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00017":
                case "E00008":
                case "E00009":
                    bVerUbiEspecifica = false;
                    break;
                case "E00005":
                case "E00015":
                    bVerUbiEspecifica = true;
                    break;
            }
            return bVerUbiEspecifica;
        }
        /// <summary>
        /// False for E00015, E00001 and E00009, and true for the fourteen other listed codes and
        /// any unlisted one. The only difference from bVerNumTrabajadorAfectado is E00015, which
        /// moves to the false group here.
        /// </summary>
        public static bool bVerEstadoCivil(string sEmpresa)
        {
            bool bVerEstadoCivil = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerEstadoCivil = true;
                    break;
                case "E00015":
                case "E00001":
                case "E00009":
                    bVerEstadoCivil = false;
                    break;
            }
            return bVerEstadoCivil;
        }
        /// <summary>
        /// Uses the same mapping as bVerEstadoCivil: false for E00015, E00001 and E00009, true for
        /// everything else.
        /// </summary>
        public static bool bVerGradoInstruccion(string sEmpresa)
        {
            bool bVerGradoInstruccion = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerGradoInstruccion = true;
                    break;
                case "E00015":
                case "E00001":
                case "E00009":
                    bVerGradoInstruccion = false;
                    break;
            }
            return bVerGradoInstruccion;
        }
        /// <summary>
        /// Among the listed codes, only E00008 and E00016 return true; the fifteen in the first
        /// group get false. An unlisted code also returns the seeded true.
        /// </summary>
        public static bool bVerClasificacionPeru(string sEmpresa)
        {
            bool bVerClasificacionPeru = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerClasificacionPeru = false;
                    break;
                case "E00008":
                case "E00016":
                    bVerClasificacionPeru = true;
                    break;
            }
            return bVerClasificacionPeru;
        }
        /// <summary>
        /// Narrower than bVerClasificacionPeru because E00016 joins the false group, which leaves
        /// E00008 as the only listed code returning true. For example, "E00016" returns true from
        /// bVerClasificacionPeru but false here.
        /// </summary>
        public static bool bVerClasificacionCIA(string sEmpresa)
        {
            bool bVerClasificacionCIA = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00009":
                    bVerClasificacionCIA = false;
                    break;
                case "E00008":
                    bVerClasificacionCIA = true;
                    break;
            }
            return bVerClasificacionCIA;
        }
        /// <summary>
        /// True for E00016, E00015 and E00008, and false for the fourteen codes in the first group.
        /// bVerDiaPerdidoMEM differs only on E00015, which it turns off.
        /// </summary>
        public static bool bVerDiaPerdidoCIA(string sEmpresa)
        {
            bool bVerDiaPerdidoCIA = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerDiaPerdidoCIA = false;
                    break;
                case "E00016":
                case "E00015":
                case "E00008":
                    bVerDiaPerdidoCIA = true;
                    break;
            }
            return bVerDiaPerdidoCIA;
        }
        /// <summary>
        /// True for E00016 and E00008. E00015, which bVerDiaPerdidoCIA enables, is in the false
        /// group here. Unlisted codes return true.
        /// </summary>
        public static bool bVerDiaPerdidoMEM(string sEmpresa)
        {
            bool bVerDiaPerdidoMEM = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerDiaPerdidoMEM = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerDiaPerdidoMEM = true;
                    break;
            }
            return bVerDiaPerdidoMEM;
        }
        /// <summary>
        /// Returns a caption rather than a flag: "Días de descanso" for E00001 and "Días Perdidos"
        /// for the sixteen other listed codes. Any unlisted code or null gets an empty string, so a
        /// caller that shows this text has to handle an empty caption.
        /// </summary>
        public static string sTexDiaPerdido(string sEmpresa)
        {
            // An empty string, not null, is what an unlisted code receives.
            string sTexDiaPerdido = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                    sTexDiaPerdido = "Días Perdidos";
                    break;
                case "E00001":
                    sTexDiaPerdido = "Días de descanso";
                    break;
            }

            return sTexDiaPerdido;
        }
        /// <summary>
        /// All seventeen listed codes, E00000 through E00016, set false. The only inputs that
        /// return true are codes the switch omits, such as "E00017", or null.
        /// </summary>
        public static bool bVerTipoContrato(string sEmpresa)
        {
            bool bVerTipoContrato = true;
            switch (sEmpresa)
            {
                case "E00001":
                case "E00009":
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerTipoContrato = false;
                    break;
            }

            return bVerTipoContrato;
        }
        /// <summary>
        /// Chooses the title text per code. E00003 alone gets "RFI (Investigación)". E00012,
        /// E00016, E00005, E00008 and E00009 get "Investigación de Incidentes". The eleven codes in
        /// the first group get "Investigación". Unlisted codes return an empty string.
        /// </summary>
        public static string sTexTitulo(string sEmpresa)
        {
            string sTexTitulo = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00007":
                case "E00013":
                case "E00015":
                    sTexTitulo = "Investigación";
                    break;
                case "E00003":
                    sTexTitulo = "RFI (Investigación)";
                    break;
                case "E00012":
                case "E00016":
                case "E00005":
                    sTexTitulo = "Investigación de Incidentes";
                    break;
                // E00008 and E00009 reach the same text as the group above through separate case
                // blocks, so merging them into that group would not change any result.
                case "E00008":
                    sTexTitulo = "Investigación de Incidentes";
                    break;
                case "E00009":
                    sTexTitulo = "Investigación de Incidentes";
                    break;
            }
            return sTexTitulo;
        }
        /// <summary>
        /// Chooses a label per code: "Quetzales" for E00009, "Pesos" for E00005, "Soles" for the
        /// fifteen codes in the first group, and an empty string for any other input, null
        /// included.
        /// </summary>
        public static string sTitMoneda(string sEmpresa)
        {
            string sTitMoneda = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00015":
                    sTitMoneda = "Soles";
                    break;
                case "E00009":
                    sTitMoneda = "Quetzales";
                    break;
                case "E00005":
                    sTitMoneda = "Pesos";
                    break;

            }
            return sTitMoneda;
        }
        #endregion

        #region Empresa
        /// <summary>
        /// True for E00016, E00003, E00005 and E00008, and false for the thirteen codes in the
        /// first group. Unlisted codes also come out true, because nothing overwrites the seed for
        /// them.
        /// </summary>
        public static bool bVerAntecedentes(string sEmpresa)
        {
            bool bVerAntecedentes = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00007":
                case "E00009":
                case "E00013":
                case "E00015":
                    bVerAntecedentes = false;
                    break;
                case "E00016":
                case "E00003":
                case "E00005":
                case "E00008":
                    bVerAntecedentes = true;
                    break;
            }
            return bVerAntecedentes;
        }
        /// <summary>
        /// Only E00001 is listed as true, and the sixteen codes in the second group get false. The
        /// seed is true and the default branch leaves it alone, so unlisted codes also return true.
        /// The result is therefore false for exactly those sixteen codes.
        /// </summary>
        public static bool bVerTextoDireccion(string sEmpresa)
        {
            bool bVerTextoDireccion = true;
            switch (sEmpresa)
            {
                case "E00001":
                    bVerTextoDireccion = true;
                    break;
                case "E00011":
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                    bVerTextoDireccion = false;
                    break;
                default:
                    break;
            }
            return bVerTextoDireccion;
        }
        /// <summary>
        /// False for E00015, E00001 and E00009, true otherwise. This is the same partition as
        /// bVerEstadoCivil and bVerGradoInstruccion.
        /// </summary>
        public static bool bVerPobladorAfectado(string sEmpresa)
        {
            bool bVerPobladorAfectado = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerPobladorAfectado = true;
                    break;
                case "E00015":
                case "E00001":
                case "E00009":
                    bVerPobladorAfectado = false;
                    break;
                default:
                    break;
            }
            return bVerPobladorAfectado;
        }
        /// <summary>
        /// Uses the same partition as bVerPobladorAfectado: only E00015, E00001 and E00009 return
        /// false.
        /// </summary>
        public static bool bVerCostoEstimado(string sEmpresa)
        {
            bool bVerCostoEstimado = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerCostoEstimado = true;
                    break;
                case "E00015":
                case "E00001":
                case "E00009":
                    bVerCostoEstimado = false;
                    break;
                default:
                    break;
            }
            return bVerCostoEstimado;
        }
        /// <summary>
        /// True for E00016, E00008 and E00009, and false for the fourteen codes in the first group.
        /// Enabling E00009 is what separates this from bVerFrecuencia and bVerProbabilidad, which
        /// turn E00009 off.
        /// </summary>
        public static bool bVerPrevision(string sEmpresa)
        {
            bool bVerPrevision = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                    bVerPrevision = false;
                    break;
                case "E00016":
                case "E00008":
                case "E00009":
                    bVerPrevision = true;
                    break;
                default:
                    break;
            }
            return bVerPrevision;
        }
        /// <summary>
        /// True for E00016, E00003, E00008 and E00009, and false for the thirteen codes in the
        /// first group. E00003 is enabled here but disabled in bVerPrevision.
        /// </summary>
        public static bool bVerIncidentePeli(string sEmpresa)
        {
            bool bVerIncidentePeli = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00013":
                    bVerIncidentePeli = false;
                    break;
                case "E00016":
                case "E00003":
                case "E00008":
                case "E00009":
                    bVerIncidentePeli = true;
                    break;
                default:
                    break;
            }
            return bVerIncidentePeli;
        }
        /// <summary>
        /// Among the listed codes, only E00016 and E00008 return true; unlisted codes also return
        /// true through the seed. The fifteen codes in the first group, E00009 and E00015 included,
        /// get false.
        /// </summary>
        public static bool bVerFrecuencia(string sEmpresa)
        {
            bool bVerFrecuencia = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerFrecuencia = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerFrecuencia = true;
                    break;
                default:
                    break;
            }
            return bVerFrecuencia;
        }
        /// <summary>
        /// Uses the same mapping as bVerFrecuencia: true only for E00016, E00008 and unlisted
        /// codes.
        /// </summary>
        public static bool bVerProbabilidad(string sEmpresa)
        {
            bool bVerProbabilidad = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerProbabilidad = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerProbabilidad = true;
                    break;
                default:
                    break;
            }
            return bVerProbabilidad;
        }
        /// <summary>
        /// Adds E00015 to the codes that bVerFrecuencia enables. It returns true for E00015, E00016
        /// and E00008, and false for the fourteen other listed codes.
        /// </summary>
        public static bool bVerSeveridad(string sEmpresa)
        {
            bool bVerSeveridad = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerSeveridad = false;
                    break;
                case "E00015":
                case "E00016":
                case "E00008":
                    bVerSeveridad = true;
                    break;
                default:
                    break;
            }
            return bVerSeveridad;
        }
        /// <summary>
        /// True for E00016, E00008 and E00009, and false for the fourteen codes in the first group.
        /// This is the same partition as bVerPrevision.
        /// </summary>
        public static bool bVerDiagnosticoPer(string sEmpresa) 
        {
            bool bVerDiagnosticoPer = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                    bVerDiagnosticoPer = false;
                    break;
                case "E00016":
                case "E00008":
                case "E00009":
                    bVerDiagnosticoPer = true;
                    break;
                default:
                    break;
            }
            return bVerDiagnosticoPer;
        }
        /// <summary>
        /// Unlike bVerDiagnosticoPer, this turns E00009 off, so only E00016 and E00008 stay enabled
        /// among the listed codes.
        /// </summary>
        public static bool bVerTratamientoPer(string sEmpresa) 
        {
            bool bVerTratamientoPer = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerTratamientoPer = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerTratamientoPer = true;
                    break;
                default:
                    break;
            }
            return bVerTratamientoPer;
        }
        /// <summary>
        /// Uses the same partition as bVerTratamientoPer: true for E00016, E00008 and any unlisted
        /// code, false for the fifteen others.
        /// </summary>
        public static bool bVerDescripcionPer(string sEmpresa)
        {
            bool bVerDescripcionPer = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerDescripcionPer = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerDescripcionPer = true;
                    break;
                default:
                    break;
            }
            return bVerDescripcionPer;
        }
        /// <summary>
        /// Returns a short tag rather than a flag: "PAS" for E00008, "FSA" for E00003, "CIA" for
        /// the fifteen codes in the first group, and an empty string for anything else. The tag is
        /// fixed text and does not consult bVerDiaPerdidoCIA, so a code such as E00000 gets "CIA"
        /// while that flag is false for it.
        /// </summary>
        public static string sTexDiaPerCia(string sEmpresa)
        {
            string sTexDiaPerCia = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00009":
                case "E00013":
                    sTexDiaPerCia = "CIA";
                    break;
                case "E00008":
                    sTexDiaPerCia = "PAS";
                    break;
                case "E00003":
                    sTexDiaPerCia = "FSA";
                    break;
            }
            return sTexDiaPerCia;
        }
        /// <summary>
        /// True for E00016, E00008 and unlisted codes, and false for the fifteen codes in the first
        /// group, the same split as bVerFrecuencia.
        /// </summary>
        public static bool bVerExperienciaMina(string sEmpresa)
        {
            bool bVerExperienciaMina = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerExperienciaMina = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerExperienciaMina = true;
                    break;
                default:
                    break;
            }
            return bVerExperienciaMina;
        }
        /// <summary>
        /// Among the listed codes, only E00009 is enabled; the sixteen others, E00000 through
        /// E00016 apart from E00009, get false. Unlisted codes return true through the seed.
        /// </summary>
        public static bool bVerRiesgo(string sEmpresa)
        {
            bool bVerRiesgo = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerRiesgo = false;
                    break;
                case "E00009":
                    bVerRiesgo = true;
                    break;
            }
            return bVerRiesgo;
        }
        #endregion

        #region Tablas
        /// <summary>
        /// True for E00001, E00003 and E00009, and false for the fourteen codes in the first group.
        /// sTituloTblClasiEvento returns a real caption for exactly these three codes. Adding a
        /// code to one method without the other leaves either an enabled table captioned "No va" or
        /// a caption for a table that is off.
        /// </summary>
        public static bool bVerTblClasiEvento(string sEmpresa)
        {
            bool bVerTblClasiEvento = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                case "E00013":
                    bVerTblClasiEvento = false;
                    break;
                case "E00001":
                case "E00003":
                case "E00009":
                    bVerTblClasiEvento = true;
                    break;
            }
            return bVerTblClasiEvento;
        }
        /// <summary>
        /// Caption for the table that bVerTblClasiEvento enables: "¿Primeros Auxilios?" for E00001,
        /// "Clasif. Evento" for E00003 and "Clasificación" for E00009. The fourteen codes that turn
        /// the table off get "No va". An unlisted code gets an empty string, while
        /// bVerTblClasiEvento returns true for it, so that pair yields an enabled table with no
        /// caption.
        /// </summary>
        public static string sTituloTblClasiEvento(string sEmpresa)
        {
            string sTituloTblClasiEvento = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                case "E00013":
                    sTituloTblClasiEvento = "No va";
                    break;
                case "E00001":
                    sTituloTblClasiEvento = "¿Primeros Auxilios?";
                    break;
                case "E00003":
                    sTituloTblClasiEvento = "Clasif. Evento";
                    break;
                case "E00009":
                    sTituloTblClasiEvento = "Clasificación";
                    break;
            }
            return sTituloTblClasiEvento;
        }
        /// <summary>
        /// Caption text: "Consecuencia" for E00009, "Lesión Anatómica" for the sixteen other codes
        /// from E00000 to E00016, and an empty string for any unlisted code or null.
        /// </summary>
        public static string sTituloTblSegLesion(string sEmpresa)
        {
            string sTituloTblSegLesion = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloTblSegLesion = "Lesión Anatómica";
                    break;
                case "E00009":  
                    sTituloTblSegLesion = "Consecuencia";
                    break; 
            }
            return sTituloTblSegLesion;
        }
        /// <summary>
        /// Same split as sTituloTblSegLesion: "Tipo Incidente" for E00009, "Incidente Peligroso"
        /// for the other sixteen listed codes, and an empty string for unlisted codes.
        /// </summary>
        public static string sTituloTblClaIncPel(string sEmpresa)
        {
            string sTituloTblClaIncPel = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloTblClaIncPel = "Incidente Peligroso";
                    break;
                case "E00009":
                    sTituloTblClaIncPel = "Tipo Incidente";
                    break;
            }
            return sTituloTblClaIncPel;
        }
        /// <summary>
        /// Among the listed codes, only E00001 is enabled; all sixteen others get false. Unlisted
        /// codes get true from the seed. bVerPlazoTarea uses the same partition.
        /// </summary>
        public static bool bVerTxtClasiEvento(string sEmpresa)
        {
            bool bVerTxtClasiEvento = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                    bVerTxtClasiEvento = false;
                    break;
                case "E00001":
                    bVerTxtClasiEvento = true;
                    break;
            }
            return bVerTxtClasiEvento;
        }
        /// <summary>
        /// True for E00001 and E00003, and false for the fifteen other listed codes.
        /// bVerTblGravedad uses exactly the same partition, so for every listed code the two tables
        /// are either both enabled or both off.
        /// </summary>
        public static bool bVerTblTipoIncidente(string sEmpresa)
        {
            bool bVerTblTipoIncidente = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                case "E00013":
                    bVerTblTipoIncidente = false;
                    break;
                case "E00001":
                case "E00003":
                    bVerTblTipoIncidente = true;
                    break;
            }
            return bVerTblTipoIncidente;
        }
        /// <summary>
        /// Caption for the table above: "Gravedad" for E00001, "Incidente" for E00003, "No va" for
        /// the fifteen codes that turn it off, and an empty string for unlisted codes. "Gravedad"
        /// is also the E00003 caption returned by sTituloTblGravedad, so the word alone does not
        /// tell which table it labels.
        /// </summary>
        public static string sTituloTblTipoIncidente(string sEmpresa)
        {
            string sTituloTblTipoIncidente = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                case "E00013":
                    sTituloTblTipoIncidente = "No va";
                    break;
                case "E00001":
                    sTituloTblTipoIncidente = "Gravedad";
                    break;
                case "E00003":
                    sTituloTblTipoIncidente = "Incidente";
                    break;
            }
            return sTituloTblTipoIncidente;
        }
        /// <summary>
        /// Uses the same partition as bVerTblTipoIncidente: true for E00001 and E00003 among the
        /// listed codes, false for the other fifteen, true for unlisted codes.
        /// </summary>
        public static bool bVerTblGravedad(string sEmpresa)
        {
            bool bVerTblGravedad = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                case "E00013":
                    bVerTblGravedad = false;
                    break;
                case "E00001":
                case "E00003":
                    bVerTblGravedad = true;
                    break;
            }
            return bVerTblGravedad;
        }
        /// <summary>
        /// Caption for the table from bVerTblGravedad: "Grado de Accidente" for E00001, "Gravedad"
        /// for E00003, "No va" for the fifteen codes that turn it off, and an empty string for
        /// unlisted ones. For example, E00001 gets "Grado de Accidente" here and "Gravedad" from
        /// sTituloTblTipoIncidente, while E00003 gets "Gravedad" here.
        /// </summary>
        public static string sTituloTblGravedad(string sEmpresa)
        {
            string sTituloTblGravedad = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                case "E00013":
                    sTituloTblGravedad = "No va";
                    break;
                case "E00001":
                    sTituloTblGravedad = "Grado de Accidente";
                    break;
                case "E00003":
                    sTituloTblGravedad = "Gravedad";
                    break;
            }
            return sTituloTblGravedad;
        }
        /// <summary>
        /// Only E00001 returns false; every other code, listed or not, returns true. It therefore
        /// behaves like bVerUbicacion.
        /// </summary>
        public static bool bVerGrupoSegun(string sEmpresa)
        {
            bool bVerGrupoSegun = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                    bVerGrupoSegun = true;
                    break;
                case "E00001":
                    bVerGrupoSegun = false;
                    break;
            }
            return bVerGrupoSegun;
        }
        /// <summary>
        /// False for E00015, E00001 and E00009, true otherwise. This is the same partition as
        /// bVerCostoEstimado and bVerPobladorAfectado.
        /// </summary>
        public static bool bVerGrupoPerdida(string sEmpresa)
        {
            bool bVerGrupoPerdida = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerGrupoPerdida = true;
                    break;
                case "E00015":
                case "E00001":
                case "E00009":
                    bVerGrupoPerdida = false;
                    break;
            }
            return bVerGrupoPerdida;
        }
        /// <summary>
        /// Among the listed codes, only E00009 returns true; the sixteen others get false.
        /// bVerParam02 through bVerParam06 use the same partition, and each has a matching
        /// sTituloParam caption method.
        /// </summary>
        public static bool bVerParam01(string sEmpresa)
        {
            bool bVerParam01 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam01 = false;
                    break;
                case "E00009":
                    bVerParam01 = true;
                    break;
            }
            return bVerParam01;
        }
        /// <summary>
        /// Caption for the first extra parameter: "Nombre Equipo" for E00009, "Detalle Tipo" for
        /// E00015, "No va" for the fifteen other listed codes, and an empty string for unlisted
        /// codes. E00015 gets a real caption even though bVerParam01 returns false for it, so a
        /// caption does not by itself show that the field is enabled.
        /// </summary>
        public static string sTituloParam01(string sEmpresa)
        {
            string sTituloParam01 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam01 = "No va";
                    break;
                case "E00009":
                    sTituloParam01 = "Nombre Equipo";
                    break;
                case "E00015":
                    sTituloParam01 = "Detalle Tipo";
                    break;

            }
            return sTituloParam01;
        }
        /// <summary>
        /// Uses the same partition as bVerParam01: enabled for E00009 and for unlisted codes only.
        /// </summary>
        public static bool bVerParam02(string sEmpresa)
        {
            bool bVerParam02 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam02 = false;
                    break;
                case "E00009":
                    bVerParam02 = true;
                    break;
            }
            return bVerParam02;
        }
        /// <summary>
        /// "Código Equipo" for E00009, "No va" for the sixteen other listed codes, and an empty
        /// string otherwise. It lines up code for code with bVerParam02.
        /// </summary>
        public static string sTituloParam02(string sEmpresa)
        {
            string sTituloParam02 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam02 = "No va";
                    break;
                case "E00009":
                    sTituloParam02 = "Código Equipo";
                    break;
            }
            return sTituloParam02;
        }
        /// <summary>
        /// Uses the same partition as bVerParam01: true for E00009 and unlisted codes, false for
        /// E00000 through E00016 apart from E00009.
        /// </summary>
        public static bool bVerParam03(string sEmpresa)
        {
            bool bVerParam03 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam03 = false;
                    break;
                case "E00009":
                    bVerParam03 = true;
                    break;
            }
            return bVerParam03;
        }
        /// <summary>
        /// "Agente" for E00009, "No va" for the sixteen other listed codes, and an empty string for
        /// anything else.
        /// </summary>
        public static string sTituloParam03(string sEmpresa)
        {
            string sTituloParam03 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam03 = "No va";
                    break;
                case "E00009":
                    sTituloParam03 = "Agente";
                    break;
            }
            return sTituloParam03;
        }
        /// <summary>
        /// Again true only for E00009 among the listed codes, matching sTituloParam04 case for
        /// case.
        /// </summary>
        public static bool bVerParam04(string sEmpresa)
        {
            bool bVerParam04 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam04 = false;
                    break;
                case "E00009":
                    bVerParam04 = true;
                    break;
            }
            return bVerParam04;
        }
        /// <summary>
        /// "Enfermedad" for E00009, "No va" for the sixteen other listed codes, and an empty string
        /// for unlisted codes.
        /// </summary>
        public static string sTituloParam04(string sEmpresa)
        {
            string sTituloParam04 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam04 = "No va";
                    break;
                case "E00009":
                    sTituloParam04 = "Enfermedad";
                    break;
            }
            return sTituloParam04;
        }
        /// <summary>
        /// Uses the same partition as bVerParam01: E00009 is enabled and the sixteen other listed
        /// codes are not.
        /// </summary>
        public static bool bVerParam05(string sEmpresa)
        {
            bool bVerParam05 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam05 = false;
                    break;
                case "E00009":
                    bVerParam05 = true;
                    break;
            }
            return bVerParam05;
        }
        /// <summary>
        /// "Enfermedad Pre-Existente" for E00009, "No va" for the sixteen other listed codes, and
        /// an empty string for anything else.
        /// </summary>
        public static string sTituloParam05(string sEmpresa)
        {
            string sTituloParam05 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam05 = "No va";
                    break;
                case "E00009":
                    sTituloParam05 = "Enfermedad Pre-Existente";
                    break;
            }
            return sTituloParam05;
        }
        /// <summary>
        /// E00009 is enabled here too, which makes this the last of the extra-parameter flags that
        /// turns any listed code on.
        /// </summary>
        public static bool bVerParam06(string sEmpresa)
        {
            bool bVerParam06 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam06 = false;
                    break;
                case "E00009":
                    bVerParam06 = true;
                    break;
            }
            return bVerParam06;
        }
        /// <summary>
        /// "Tratamiento y Resultado" for E00009, "No va" for the other sixteen listed codes, and an
        /// empty string for unlisted codes.
        /// </summary>
        public static string sTituloParam06(string sEmpresa)
        {
            string sTituloParam06 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam06 = "No va";
                    break;
                case "E00009":
                    sTituloParam06 = "Tratamiento y Resultado";
                    break;
            }
            return sTituloParam06;
        }
        /// <summary>
        /// Both case groups assign false, so every listed code, E00009 included, returns false, and
        /// only a code the switch omits gets the seeded true. This differs from bVerParam01 through
        /// bVerParam06, where E00009 is enabled.
        /// </summary>
        public static bool bVerParam07(string sEmpresa)
        {
            bool bVerParam07 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam07 = false;
                    break;
                case "E00009":
                    bVerParam07 = false;
                    break;
            }
            return bVerParam07;
        }
        /// <summary>
        /// Returns "No va" for every listed code, E00009 included, and an empty string for unlisted
        /// codes.
        /// </summary>
        public static string sTituloParam07(string sEmpresa)
        {
            string sTituloParam07 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam07 = "No va";
                    break;
                case "E00009":
                    sTituloParam07 = "No va";
                    break;

            }
            return sTituloParam07;
        }
        /// <summary>
        /// Behaves like bVerParam07: false for all seventeen listed codes, true only for an
        /// unlisted code.
        /// </summary>
        public static bool bVerParam08(string sEmpresa)
        {
            bool bVerParam08 = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerParam08 = false;
                    break;
                case "E00009":
                    bVerParam08 = false;
                    break;
            }
            return bVerParam08;
        }
        /// <summary>
        /// Behaves like sTituloParam07: "No va" for every listed code and an empty string
        /// otherwise.
        /// </summary>
        public static string sTituloParam08(string sEmpresa)
        {
            string sTituloParam08 = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTituloParam08 = "No va";
                    break;
                case "E00009":
                    sTituloParam08 = "No va";
                    break;

            }
            return sTituloParam08;
        }
        #endregion

        #region Causa Raiz
        /// <summary>
        /// True for E00001 and E00009, false for the fifteen other listed codes, and true for
        /// unlisted codes. This is the same partition as bVerCompania.
        /// </summary>
        public static bool bVerDanioPropiedad(string sEmpresa)
        {
            bool bVerDanioPropiedad = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerDanioPropiedad = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerDanioPropiedad = true;
                    break;
            }
            return bVerDanioPropiedad;
        }
        /// <summary>
        /// Uses the same partition as bVerDanioPropiedad: only E00001, E00009 and unlisted codes
        /// are enabled.
        /// </summary>
        public static bool bVerEnfermedad(string sEmpresa)
        {
            bool bVerEnfermedad = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":
                    bVerEnfermedad = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerEnfermedad = true;
                    break;
            }
            return bVerEnfermedad;
        }
        /// <summary>
        /// True for E00015, E00001 and E00003, and false for the fourteen codes in the first group.
        /// Unlisted codes return true.
        /// </summary>
        public static bool bVerCausaRaiz(string sEmpresa)
        {
            bool bVerCausaRaiz = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                case "E00013":
                    bVerCausaRaiz = false;
                    break;
                case "E00015":
                case "E00001":
                case "E00003":
                    bVerCausaRaiz = true;
                    break;
            }
            return bVerCausaRaiz;
        }
        /// <summary>
        /// Every listed case assigns the seeded true again, and no path sets false. The method
        /// therefore returns true for every input, unlisted codes and null included.
        /// </summary>
        public static bool bVerCausaInmediata(string sEmpresa)
        {
            bool bVerCausaInmediata = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                    bVerCausaInmediata = true;
                    break;
            }
            return bVerCausaInmediata;
        }
        /// <summary>
        /// True for E00001 and E00009, and false for the fifteen other listed codes. This is the
        /// same partition as bVerDanioPropiedad and bVerEnfermedad.
        /// </summary>
        public static bool bVerConclusionAnalisis(string sEmpresa)
        {
            bool bVerConclusionAnalisis = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00011":                    
                    bVerConclusionAnalisis = false;
                    break;
                case "E00001":
                case "E00009":
                    bVerConclusionAnalisis = true;
                    break;
            }
            return bVerConclusionAnalisis;
        }
        /// <summary>
        /// Caption: "Fallas en el Control" for E00009, "Conclusión" for the sixteen other codes
        /// from E00000 to E00016, and an empty string for unlisted codes. It also returns a caption
        /// for codes that bVerConclusionAnalisis turns off, such as E00000.
        /// </summary>
        public static string sTitConclusionAnalisis(string sEmpresa)
        {
            string sTitConclusionAnalisis = "";
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    sTitConclusionAnalisis = "Conclusión";
                    break;
                case "E00009":
                    sTitConclusionAnalisis = "Fallas en el Control";
                    break;
            }
            return sTitConclusionAnalisis;
        }
        /// <summary>
        /// True for E00016, E00005, E00008 and E00015, and false for the thirteen codes in the
        /// first group. Unlisted codes return true.
        /// </summary>
        public static bool bVerNecesidades(string sEmpresa)
        {
            bool bVerNecesidades = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerNecesidades = false;
                    break;
                case "E00016":
                case "E00005":
                case "E00008":
                case "E00015":
                    bVerNecesidades = true;
                    break;
            }
            return bVerNecesidades;
        }
        /// <summary>
        /// True for E00015 and E00009, and false for the fifteen codes in the first group. Unlisted
        /// codes return true.
        /// </summary>
        public static bool bVerMedidaPreventiva(string sEmpresa)
        {
            bool bVerMedidaPreventiva = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                    bVerMedidaPreventiva = false;
                    break;
                case "E00015":
                case "E00009":
                    bVerMedidaPreventiva = true;
                    break;
            }
            return bVerMedidaPreventiva;
        }
        /// <summary>
        /// True for E00016 and E00008, and false for the fifteen other listed codes. This is the
        /// same split as bVerFrecuencia and bVerExperienciaMina.
        /// </summary>
        public static bool bVerTipoContacto(string sEmpresa)
        {
            bool bVerTipoContacto = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00007":
                case "E00009":
                    bVerTipoContacto = false;
                    break;
                case "E00016":
                case "E00008":
                    bVerTipoContacto = true;
                    break;
            }
            return bVerTipoContacto;
        }
        #endregion

        #region Menú
        /// <summary>
        /// Holds one menu entry. cod_menu is a two-digit code string, nom_menu is the display text,
        /// and sen_menu is an identifier string from the wf_pro_investigacion_ family. All three
        /// are plain settable strings with no validation, and lstSeccion_Anulada fills them.
        /// </summary>
        public class acc_menu
        {
            public string cod_menu { get; set; }
            public string nom_menu { get; set; }
            public string sen_menu { get; set; }
        }
        /// <summary>
        /// Builds a fresh list of menu entries in insertion order. E00001 gets six entries, the
        /// E00011 group eight, E00003 seven, the E00012 group five and E00009 six. Any other code
        /// gets an empty list, never null. cod_menu is not a stable key across companies:
        /// "wf_pro_investigacion_chk" is "03" for E00001 but "08" for the E00011 group, and
        /// "wf_pro_investigacion_ana" is "04" for E00001 but "03" everywhere else.
        /// </summary>
        public static List<acc_menu> lstSeccion_Anulada(string sEmpresa)
        {
            // Each call creates a new list and new entries, so a caller can add to or reorder the
            // result without affecting later calls.
            List<acc_menu> lst = new List<acc_menu>();
            switch (sEmpresa)
            {
                case "E00001":
                    // E00001 is the only code that uses cod_menu "05", and the only one whose
                    // entries include "Medidas Corretivas y Evidencia Fotográfica".
                    lst.Add(new acc_menu { cod_menu = "01", nom_menu = "Datos Generales", sen_menu = "wf_pro_investigacion_mnt" });
                    lst.Add(new acc_menu { cod_menu = "02", nom_menu = "Clasificación", sen_menu = "wf_pro_investigacion_cla" });
                    lst.Add(new acc_menu { cod_menu = "03", nom_menu = "Check List", sen_menu = "wf_pro_investigacion_chk" });
                    // This nom_menu value ends with a space, as "Análisis Causal " does in the
                    // other groups, so an exact string comparison on nom_menu must include the
                    // space.
                    lst.Add(new acc_menu { cod_menu = "04", nom_menu = "Análisis Causas ", sen_menu = "wf_pro_investigacion_ana" });
                    lst.Add(new acc_menu { cod_menu = "05", nom_menu = "Medidas Corretivas y Evidencia Fotográfica", sen_menu = "wf_pro_investigacion_tar" });
                    lst.Add(new acc_menu { cod_menu = "06", nom_menu = "Participantes", sen_menu = "wf_pro_investigacion_par" });
                    break;
                case "E00011":
                case "E00000":
                case "E00010":
                case "E00002":                
                case "E00004":
                case "E00014":
                case "E00006":
                case "E00013":
                    // Eight entries using codes 01 to 09 without 05. This is the only group that
                    // has code "08" (Check List).
                    lst.Add(new acc_menu { cod_menu = "01", nom_menu = "Datos Generales", sen_menu = "wf_pro_investigacion_mnt" });
                    lst.Add(new acc_menu { cod_menu = "02", nom_menu = "Clasificación", sen_menu = "wf_pro_investigacion_cla" });
                    lst.Add(new acc_menu { cod_menu = "03", nom_menu = "Análisis Causal ", sen_menu = "wf_pro_investigacion_ana" });
                    lst.Add(new acc_menu { cod_menu = "04", nom_menu = "Plan de Acción y Anexos", sen_menu = "wf_pro_investigacion_tar" });
                    lst.Add(new acc_menu { cod_menu = "06", nom_menu = "Participantes", sen_menu = "wf_pro_investigacion_par" });
                    lst.Add(new acc_menu { cod_menu = "07", nom_menu = "Costos", sen_menu = "wf_pro_investigacion_cos" });
                    lst.Add(new acc_menu { cod_menu = "08", nom_menu = "Check List", sen_menu = "wf_pro_investigacion_chk" });
                    lst.Add(new acc_menu { cod_menu = "09", nom_menu = "Daño a la Propiedad", sen_menu = "wf_pro_investigacion_pro" });
                    break;
                // E00003 gets the same entries as the group above except the Check List entry with
                // code 08.
                case "E00003":
                    lst.Add(new acc_menu { cod_menu = "01", nom_menu = "Datos Generales", sen_menu = "wf_pro_investigacion_mnt" });
                    lst.Add(new acc_menu { cod_menu = "02", nom_menu = "Clasificación", sen_menu = "wf_pro_investigacion_cla" });
                    lst.Add(new acc_menu { cod_menu = "03", nom_menu = "Análisis Causal ", sen_menu = "wf_pro_investigacion_ana" });
                    lst.Add(new acc_menu { cod_menu = "04", nom_menu = "Plan de Acción y Anexos", sen_menu = "wf_pro_investigacion_tar" });
                    lst.Add(new acc_menu { cod_menu = "06", nom_menu = "Participantes", sen_menu = "wf_pro_investigacion_par" });
                    lst.Add(new acc_menu { cod_menu = "07", nom_menu = "Costos", sen_menu = "wf_pro_investigacion_cos" });
                    lst.Add(new acc_menu { cod_menu = "09", nom_menu = "Daño a la Propiedad", sen_menu = "wf_pro_investigacion_pro" });
                    break;
                case "E00012":
                case "E00016":
                case "E00005":
                case "E00015":
                case "E00007":
                case "E00008":
                    // Five entries: the four shared pages (01 to 04) plus Participantes. There are
                    // no cost, check list or property-damage entries.
                    lst.Add(new acc_menu { cod_menu = "01", nom_menu = "Datos Generales", sen_menu = "wf_pro_investigacion_mnt" });
                    lst.Add(new acc_menu { cod_menu = "02", nom_menu = "Clasificación", sen_menu = "wf_pro_investigacion_cla" });
                    lst.Add(new acc_menu { cod_menu = "03", nom_menu = "Análisis Causal ", sen_menu = "wf_pro_investigacion_ana" });
                    lst.Add(new acc_menu { cod_menu = "04", nom_menu = "Plan de Acción y Anexos", sen_menu = "wf_pro_investigacion_tar" });
                    lst.Add(new acc_menu { cod_menu = "06", nom_menu = "Participantes", sen_menu = "wf_pro_investigacion_par" });
                    break;
                case "E00009":
                    lst.Add(new acc_menu { cod_menu = "01", nom_menu = "Datos Generales", sen_menu = "wf_pro_investigacion_mnt" });
                    lst.Add(new acc_menu { cod_menu = "02", nom_menu = "Clasificación", sen_menu = "wf_pro_investigacion_cla" });
                    lst.Add(new acc_menu { cod_menu = "03", nom_menu = "Análisis Causal ", sen_menu = "wf_pro_investigacion_ana" });
                    lst.Add(new acc_menu { cod_menu = "04", nom_menu = "Plan de Acción y Anexos", sen_menu = "wf_pro_investigacion_tar" });

                    // Added before Participantes, so for E00009 the list order is 01, 02, 03, 04,
                    // 07, 06. A caller that follows list order instead of sorting by cod_menu
                    // shows costs before participants, and the caption here is "Análisis de
                    // Costos" rather than "Costos".
                    lst.Add(new acc_menu { cod_menu = "07", nom_menu = "Análisis de Costos", sen_menu = "wf_pro_investigacion_cos" });
                    lst.Add(new acc_menu { cod_menu = "06", nom_menu = "Participantes", sen_menu = "wf_pro_investigacion_par" });
                    break;
            }
            return lst;
        }
        /// <summary>
        /// Among the listed codes, only E00003 is enabled; the sixteen others return false.
        /// Unlisted codes return the seeded true.
        /// </summary>
        public static bool bVerTblTipoEvento(string sEmpresa) 
        {
            bool bVerTblTipoEvento = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00013":
                    bVerTblTipoEvento = false;
                    break;
                case "E00003":
                    bVerTblTipoEvento = true;
                    break;
            }
            return bVerTblTipoEvento;
        }
        /// <summary>
        /// Every listed case sets the seeded true again and nothing sets false, so this returns
        /// true for any input, null included.
        /// </summary>
        public static bool bVerEvidencias(string sEmpresa)
        {
            bool bVerEvidencias = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00001":
                case "E00011":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                    bVerEvidencias = true;
                    break;
            }
            return bVerEvidencias;
        }
        /// <summary>
        /// Among the listed codes, only E00001 returns true; the sixteen others return false, and
        /// unlisted codes return true. This is the same partition as bVerTxtClasiEvento.
        /// </summary>
        public static bool bVerPlazoTarea(string sEmpresa)
        {
            bool bVerPlazoTarea = true;
            switch (sEmpresa)
            {
                case "E00000":
                case "E00010":
                case "E00002":
                case "E00012":
                case "E00003":
                case "E00013":
                case "E00004":
                case "E00014":
                case "E00005":
                case "E00015":
                case "E00006":
                case "E00016":
                case "E00007":
                case "E00008":
                case "E00009":
                case "E00011":
                    bVerPlazoTarea = false;
                    break;
                case "E00001":
                    bVerPlazoTarea = true;
                    break;
            }
            return bVerPlazoTarea;
        }
        #endregion
    }
}
