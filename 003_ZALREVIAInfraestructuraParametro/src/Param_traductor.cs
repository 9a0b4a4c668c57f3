/*
 * Turns fixed Spanish interface strings into English, but only for sEmpresa values that bActivo
 * lets through. sTraductor calls bActivo first, and when that returns false, or when the text
 * matches no entry, it hands back the input unchanged, so callers can pass every label through it
 * without checking the company themselves. Lookup is an exact, case-sensitive string switch, which
 * is why several words appear in more than one spelling, such as "INICIO" and "Inicio". Both
 * methods are static and keep no state, so calls need no setup or order.
 */
using System;
using System.Collections.Generic;

namespace ZALREVIA.Infraestructura.Parametros
{
    /// <summary>
    /// Holds only static members, so no instance is ever needed; adding a translation means adding
    /// one case to sTraductor above its default.
    /// </summary>
    public class Param_traductor
    {
        //Se consulta del ID de la empresa si tiene habilitado el traductor
        public static bool bActivo(string sEmpresa)
        {
            // Starting at true means any sEmpresa not listed below has translation switched on;
            // for example "E00099" matches no case, leaves this value alone and returns true.
            bool oblActivo = true;
            // A null sEmpresa matches no case and raises no exception in a C# string switch, so it
            // also keeps the default true. Comparison is ordinal, so "e00001" in lower case is not
            // "E00001" and would return true.
            switch (sEmpresa)
            { 
                case "E00000":
                case "E00010":
                case "E00001":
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
                case "E00017":
                case "E00008":
                case "E00018":
                case "E00009":
                    // Every label stacked above shares this body, so each of these eighteen values
                    // turns translation off and sTraductor returns their text exactly as given.
                    oblActivo = false; break;
                // This sets the same value the default already holds, so "E00011" behaves like any
                // unlisted value; to switch a value off, it has to be moved into the group above
                // rather than added here.
                case "E00011":
                    oblActivo = true; break;
            }
            // The result is false only for the eighteen values in the first group and true for
            // everything else.
            return oblActivo;
        }


        //Se traduce la cadena
        public static string sTraductor(string sEmpresa, string sTexto)
        {
            // Every path below assigns this variable, so the empty start value never comes back on
            // its own; an empty sTexto returns an empty string only because the default case
            // echoes it.
            string sResultado = "";
            // The company check runs on each call before any lookup; when it is false the whole
            // switch is skipped and the else branch echoes sTexto.
            if (bActivo(sEmpresa) == true)
            {
                // Keys must match the caller's text exactly: ordinal, case-sensitive, with
                // accents, inverted question marks, spaces and trailing periods as written. "SALIR
                // " with a trailing space finds nothing and is returned untranslated. C# rejects
                // two identical case labels, so a new key must differ from every existing one.
                switch (sTexto)
                {
                    // Upper-case keys in this first block are separate entries from the mixed-case
                    // ones further down; "SALIR" translates, but a caller passing "Salir" gets it
                    // back in Spanish.
                    case "SALIR":
                        sResultado = "EXIT";
                        break;
                    // "Inicio" here and "INICIO" below are both needed because matching is
                    // case-sensitive; each yields English in the casing of its key, "Start" versus
                    // "START".
                    case "Inicio":
                        sResultado = "Start"; 
                        break;
                    case "Mis Acciones":
                        sResultado = "My Actions";
                        break;
                    case "ACCIONES":
                        sResultado = "ACTIONS";
                        break;
                    case "REPORTE MENSUAL":
                        sResultado = "MONTHLY REPORT";
                        break;
                    // Only this exact mixed-case form with a lower-case "contraseña" matches; the
                    // separate key "Cambio de Contraseña" further down gives different English.
                    case "Cambiar contraseña":
                        sResultado = "Change Password";
                        break;
                    case "Espere un momento por favor":
                        sResultado = "Wait a moment please.";
                        break;
                    case "Trabajadores":
                        sResultado = "Employees";
                        break;
                    case "Usuarios":
                        sResultado = "Users";
                        break;
                    // Accented letters must be the same code points the caller sends; a string
                    // that writes "Ó" as a plain "O" followed by a combining accent does not equal
                    // this key under ordinal comparison.
                    case "CONFIGURACIÓN":
                        sResultado = "SETTING";
                        break;
                    case "CERRAR":
                        sResultado = "CLOSE";
                        break;
                    case "NUEVO":
                        sResultado = "NEW";
                        break;
                    case "ACTUALIZAR":
                        sResultado = "REFRESH";
                        break;
                    case "RETORNAR":
                        sResultado = "RETURN";
                        break;
                    case "CÓDIGO":
                        sResultado = "CODE";
                        break;
                    case "TIPO":
                        sResultado = "TYPE";
                        break;
                    case "NOMBRE":
                        sResultado = "NAME";
                        break;
                    case "DATO":
                        sResultado = "DATA";
                        break;
                    case "UNIDAD":
                        sResultado = "UNIT";
                        break;
                    case "COMENTARIO":
                        sResultado = "COMMENT";
                        break;
                    case "DESCRIPCIÓN":
                        sResultado = "DESCRIPTION";
                        break;
                    case "VERIFICAR":
                        sResultado = "VERIFY";
                        break;
                    case "USUARIO":
                        sResultado = "USERNAME";
                        break;
                    case "VALOR":
                        sResultado = "VALUE";
                        break;
                    case "FECHA":
                        sResultado = "DATE";
                        break;
                    case "CATÁLOGOS":
                        sResultado = "CATALOGS";
                        break;
                    case "PROYECTO O UNIDAD DE NEGOCIO":
                        sResultado = "PROJECT OR BUSINESS UNIT";
                        break;
                    case "ACCESOS":
                        sResultado = "ACCESS";
                        break;
                    case "ESTRUCTURA":
                        sResultado = "STRUCTURE";
                        break;
                    case "AUXILIARES":
                        sResultado = "AUXILIARY";
                        break;
                    case "SÍMBOLO":
                        sResultado = "SYMBOL"; 
                        break;
                    case "META":
                        sResultado = "GOAL"; 
                        break;
                    case "ACTUAL":
                        sResultado = "CURRENT";
                        break;
                    case "CASO BASE":
                        sResultado = "BASE CASE";
                        break; 
                    case "ACUMULADO AL MES":
                        sResultado = "ACCUMULATED PER MONTH"; 
                        break;
                    case "ANUAL":
                        sResultado = "ANNUAL";
                        break;
                    case "ACCIDENTES":
                        sResultado = "ACCIDENTS";
                        break;
                    case "RESUMEN":
                        sResultado = "SUMMARY";
                        break;
                    case "INICIO":
                        sResultado = "START";
                        break;
                    case "FIN":
                        sResultado = "END";
                        break;
                    case "PROGRAMADO":
                        sResultado = "PROGRAMMED";
                        break;
                    case "AGREGAR":
                        sResultado = "ADD";
                        break;
                    case "GRABAR":
                        sResultado = "SAVE";
                        break;
                    case "DESCRIPCIÓN ACTIVIDAD":
                        sResultado = "ACTIVITY DESCRIPTION"; 
                        break;
                    // These long sentence keys include their closing period and every punctuation
                    // mark, so the caller must pass the sentence exactly as stored here, or the
                    // whole text comes back in Spanish.
                    case "DESCRIBA ALGÚN ÉXITO O INICIATIVA LOGRADO DURANTE EL MES.":
                        sResultado = "DESCRIBE ANY SUCCESS OR INITIATIVE ACHIEVED DURING THE MONTH.";
                        break;
                    // The key starts with the inverted question marks exactly as written; any
                    // change to the Spanish wording on the screen that sends it must be copied
                    // here, character for character, or the question stays untranslated.
                    case "¿DURANTE EL MES, ¿LA MINA RECIBIÓ ALGUNA SANCIÓN? SI LA RESPUESTA ES SÍ, DESCRIBIR LA SANCIÓN, CUÁNDO Y POR QUÉ SE ORIGINÓ.":
                        sResultado = "DURING THE MONTH, DID THE SITE RECEIVE ANY FINES OR SANCTIONS? IF YES, DESCRIBE THE FINE, WHEN AND WHY IT OCCURRED.";
                        break;
                    // The key ends in "?." while its English value ends in "?" only, so the output
                    // punctuation comes from this value and not from the input.
                    case "¿ALGÚN RESULTADO DE MONITOREO ESTUVO AFUERA DE LOS LÍMITES QUE DEBE CUMPLIR LA MINA?.":
                        sResultado = "WERE ANY MONITORING RESULTS OUTSIDE THE LIMITS THAT THE SITE MUST COMPLY WITH?";
                        break;
                    case "INSPECCIONES GUBERNAMENTALES - MOTIVOS Y HALLAZGOS.":
                        sResultado = "GOVERNMENT INSPECTIONS - PURPOSE AND FINDINGS";
                        break;
                    case "CONCIENTIZACIÓN AMBIENTAL - TEMAS TRATADOS Y HORAS INVERTIDAS.":
                        sResultado = "ENVIRONMENTAL TRAINING - TOPICS COVERED AND HOURS INVESTED";
                        break;
                    case "PERMISOS Y REPORTES RELACIONADOS CON PERMISOS.":
                        sResultado = "PERMITS AND RELATED REPORTS";
                        break;
                    case "ACTIVIDADES RELACIONADAS CON MONITOREO PARTICIPATIVO.":
                        sResultado = "PARTICIPATORY MONITORING ACTIVITIES";
                        break;
                    case "ACTIVIDADES RELACIONADAS CON CIERRE DE MINAS.":
                        sResultado = "MINE CLOSURE ACTIVITIES";
                        break;
                    case "ACTIVIDADES RELACIONADAS CON EL SISTEMA DE GESTIÓN AMBIENTAL (ISO, ICMC, TSM, ETC.).":
                        sResultado = "ENVIRONMENTAL MANAGEMENT SYSTEM (ISO, ICMC, TSM, ETC.) RELATED ACTIVITIES";
                        break;
                    case "INICIAR PERIODO":
                        sResultado = "START PERIOD";
                        break;
                    case "IMPORTAR METAS":
                        sResultado = "IMPORTA GOALS";
                        break;
                    case "ACUMULADO":
                        sResultado = "ACCUMULATED";
                        break;

                    //Parametros/Catalogos/Ind_Elementos_Lista

                    //View/Parametros/Catalogos/Ind_Medida_Nuevo.xaml
                    case "Nuevo":
                        sResultado = "New";
                        break;
                    case "Agregar":
                        sResultado = "Add";
                        break;
                    case "Detalle":
                        sResultado = "Detail";
                        break;
                    case "Medida":
                        sResultado = "Measure";
                        break;
                    case "Código":
                        sResultado = "Code";
                        break;
                    case "Elemento":
                        sResultado = "Element";
                        break;
                    case "Tipo":
                        sResultado = "Type";
                        break;
                    case "Nombre":
                        sResultado = "Name";
                        break;
                    case "Descrpción":
                        sResultado = "Description";
                        break;

                    //View/Parametros/Catalogos/Ind_Elementos_Lista.xaml
                    case "Periodos":
                        sResultado = "Periods";
                        break;                    
                    // "Metas", "Meta", "META" and "Asignar Metas" are four separate keys; no
                    // partial, plural or case-folded matching is done, so each form a screen sends
                    // needs its own entry.
                    case "Metas":
                        sResultado = "Goals";
                        break;
                    case "Otros Proyectos":
                        sResultado = "Other Projects";
                        break;                        
                    case "Proyectos":
                        sResultado = "Projects";
                        break;                        
                    case "Informe":
                        sResultado = "Report";
                        break;                        
                    case "Incidentes Ambientales":
                        sResultado = "Environmental Incidents";
                        break;
                    case "Avance":
                        sResultado = "Progress";
                        break;

                    //Informes/Informe_Toolbar
                    case "Seleccionar Periodo":
                        sResultado = "Select Period";
                        break;
                    case "Estado del Informe":
                        sResultado = "Report Status";
                        break; 

                    //Informes/Estado_mostrar.xaml
                    case "Historial de Datos":
                        sResultado = "Data History";
                        break;
                    case "Historial de Estados":
                        sResultado = "State History";
                        break;
                    case "Seleccionar":
                        sResultado = "Select";
                        break;

                    //Login/Cambiar_Pass
                    case "Cambio de Contraseña":
                        sResultado = "Change of password";
                        break;

                    //Parametros/Catalogos/Ind_Elementos_Lista
                    //View\Parametros\EmpresaUsuario.xaml
                    case "Permisos":
                        // The screen-path comments above groups of cases only mark where strings
                        // are used; they have no effect on matching, and a key serves every caller
                        // that sends the same text.
                        sResultado = "Permissions";
                        break;
                    case "Traducción":
                        sResultado = "Translation";
                        break;
                    case "Estructura Organizacional":
                        sResultado = "Organizational structure";
                        break;
                    case "Compañías":
                        sResultado = "Companies";
                        break;
                    case "Lugares":
                        sResultado = "Locations";
                        break;
                    case "Labores":
                        sResultado = "Labors";
                        break;
                    case "Áreas":
                        sResultado = "Areas";
                        break;
                    case "Cargos":
                        sResultado = "Charges";
                        break;
                    case "Auxiliares":
                        sResultado = "Auxiliaries";
                        break;
                    case "Tipos de Lugares":
                        sResultado = "Place Types";
                        break;
                    case "Tipos de Labores":
                        sResultado = "Types of Labor";
                        break;
                    case "Registro de Datos":
                        sResultado = "Data register";
                        break;
                    case "Seguimiento de Datos":
                        sResultado = "Data Tracking";
                        break;
                    case "Elementos":
                        sResultado = "Items";
                        break;
                    case "Asignación de Actores":
                        sResultado = "Assignment of Actors";
                        break;
                    case "Flujo de Aprobación":
                        sResultado = "Approval flow";
                        break;
                    case "Datos Auxiliares":
                        sResultado = "Auxiliary Data";
                        break;
                    case "Administrador de Acciones":
                        sResultado = "Action Manager";
                        break;

                    //Informes/Informe_Toolbar.xaml             
                    case "Seleccionar Unidad de Negocio":
                        sResultado = "Select Business Unit";
                        break;
                    case "Elige el menú de opciones":
                        sResultado = "Choose the options menu";
                        break;
                    case "Mostrar menú de opciones":
                        sResultado = "Show options menu";
                        break;
                    case "Ocultar menú de opciones":
                        sResultado = "Hide options menu";
                        break;
                    case "Verificar Datos":
                        sResultado = "Verify Data";
                        break;

                    //Informes/Estado_mostrar.xaml
                    case "Seleccionar Estado":
                        sResultado = "Select State";
                        break;
                    case "Estado":
                        sResultado = "State";
                        break;
                    case "Comentario":
                        sResultado = "Comment";
                        break;
                    case "Comentarios":
                        sResultado = "Comments";
                        break;
                    case "Descripción":
                        sResultado = "Descripcion";
                        break;
                    case "Error de Usuario":
                        sResultado = "User Error";
                        break;
                    case "Datos no están completos":
                        sResultado = "Data is not complete";
                        break;
                    case "Formulario es válido":
                        sResultado = "Form is valid";
                        break;
                    case "Actor Revisor":
                        sResultado = "Actor Reviewer";
                        break;
                    case "Sin Registrar":
                        sResultado = "Unregistered";
                        break;
                    // These lowercase fragments translate only when passed on their own; a longer
                    // sentence that contains them matches no case and comes back in Spanish, so
                    // the caller must translate each fragment separately and join the pieces
                    // itself.
                    case "actualizó el valor a":
                        sResultado = "updated the value to";
                        break;
                    case "actualizó el comentario a":
                        sResultado = "updated the comment to";
                        break;
                    case "No le corresponde aprobar los Datos":
                        sResultado = "It is not up to you to approve the Data";
                        break;

                    // Each case here is unique and ends in break, so the order and grouping of
                    // cases does not change any result; a new entry can go anywhere above the
                    // default.
                    case "Lista de Elementos":
                        sResultado = "Item List";
                        break;
                    case "Unidades":
                        sResultado = "Units";
                        break;
                    case "Lista de Unidades Asociados":
                        sResultado = "List of Associated Units";
                        break;
                    case "Seleccionar Unidad":
                        sResultado = "Select Unit";
                        break;
                    case "Mis Tareas":
                        sResultado = "My Tasks";
                        break;
                    case "Seguimiento de Metas":
                        sResultado = "Goal Tracking";
                        break;
                    case "Modificar":
                        sResultado = "Modify";
                        break;
                    case "Meta":
                        sResultado = "Goal";
                        break;
                    case "Grabar":
                        sResultado = "Save";
                        break;
                    case "Año":
                        sResultado = "Year";
                        break;
                    case "Mes":
                        sResultado = "Month";
                        break;
                    case "Asignar Metas":
                        sResultado = "Assign Goals";
                        break;
                    case "Configuración de Preguntas":
                        sResultado = "Question Settings";
                        break;
                    case "Información General":
                        sResultado = "General information";
                        break;
                    case "Resumen":
                        sResultado = "Summary";
                        break;
                    case "Seguimiento":
                        sResultado = "Tracing";
                        break;
                    case "Preguntas":
                        sResultado = "Questions";
                        break;
                    case "Archivos adjuntos":
                        sResultado = "Attached files";
                        break;
                    case "Adjuntar evidencia":
                        sResultado = "Attach evidence";
                        break;
                    case "Evidencia":
                        sResultado = "Evidence";
                        break;
                    case "Adjuntar":
                        sResultado = "Attach";
                        break;
                    case "Examinar":
                        sResultado = "Examine";
                        break;
                    case "Completar datos":
                        sResultado = "Complete data";
                        break;
                    case "Nuevo Avance":
                        sResultado = "New Advance";
                        break;
                    case "Modificar Avance":
                        sResultado = "Modify Advance";
                        break;
                    // Month names match only with a leading capital, so "enero" or "ENERO" is
                    // returned unchanged. The switch maps names, not numbers, so a caller holding
                    // a month number must first build this exact Spanish name.
                    case "Enero":
                        sResultado = "January";
                        break;
                    case "Febrero":
                        sResultado = "February";
                        break;
                    case "Marzo":
                        sResultado = "March";
                        break;
                    case "Abril":
                        sResultado = "April";
                        break;
                    case "Mayo":
                        sResultado = "May";
                        break;
                    case "Junio":
                        sResultado = "June";
                        break;
                    case "Julio":
                        sResultado = "July";
                        break;
                    case "Agosto":
                        sResultado = "August";
                        break;
                    case "Septiembre":
                        sResultado = "September";
                        break;
                    case "Octubre":
                        sResultado = "October";
                        break;
                    case "Noviembre":
                        sResultado = "November";
                        break;
                    case "Diciembre":
                        sResultado = "December";
                        break;
                    //Se recuperan todas las cadenas
                    default:
                        sResultado = sTexto;
                        break;
                }
            }
            else
            {
                // When bActivo returns false for this sEmpresa, the input comes back unchanged
                // without any lookup, the same result as an unlisted string.
                sResultado = sTexto;
            }
            // The result is either the English value of an exact match or the untouched sTexto;
            // for example sTraductor("E00011", "Mayo") gives "May", while sTraductor("E00001",
            // "Mayo") gives "Mayo" because that value turns translation off.
            return sResultado;
        }

    }
}
