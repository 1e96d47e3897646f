/*
 * Card-handling helpers. PasoTarjeta decides whether a card read counts: the reader's serial
 * number must match a resource with at least one zone-access link, the first link's destination
 * must not be -2, and the read result must be 4, 5 or 6. CreaTarjeta links the read card code to a
 * person after confirmation dialogs, asking through SeleccionarOpcionAsignacionTarjeta whether to
 * keep earlier cards.
 */
using System.Linq;
using BD;
using PAComun;
using PAComun.ServicioIntegracionMatrix;
using PAComun.Clases.Recursos;
using PGNucleo;
using System.Collections.Generic;

namespace Modulo_GestionVisitas
{
    internal static class Utils
    {
        internal static bool PasoTarjeta(PasoTarjeta e, BDDataContext DC)
        {
            string numSerie = e.NumeroSerie;
            REC_Recurso lector = DC.REC_Recursos.FirstOrDefault(x => x.NSerie == numSerie);
            if (lector == null) {
                return false;
            }
            var lectorZona = lector.ACC_Lector_ZonasAccesos;

            if (lectorZona.Count == 0)
            {
                return false;
            }
            // Only the first zone link is checked, even when the reader has several.
            if (lectorZona[0].IDZonaDestino == -2)
            {
                return false;
            }
            // The result enum is compared by its integer value and both bounds are exclusive: 5
            // passes, while 3 and 7 fail.
            int res = (int)e.Resultado;
            return res > 3 && res < 7;
        }

        internal static REC_Recurso CreaTarjeta(PasoTarjeta e, PAC_Persona visita, BDDataContext DC)
        {
            REC_Recurso t;
            // With no card yet, a single confirmation suffices and no keep-or-release choice is
            // offered.
            if (visita.REC_Recursos.Count(x => x.IDTipoRecurso == (int)TipoRecurso.Tarjeta) == 0)
            {
                if (!PGMessageBox.Preguntar(string.Format("Va a asignar la tarjeta {0} a {1}. ¿Desea continuar?", e.CodigoTarjeta, visita.NombreCompleto)))
                {
                    return null;
                }
                t = AsignacionRecurso.AsignarTarjetaOCrear(DC, e.CodigoTarjeta, visita, false, false, false);
            }
            else
            {
                VREC_CodigoRecurso vTarjeta = DC.VREC_CodigoRecursos.FirstOrDefault(x => x.Codigo == e.CodigoTarjeta && x.IDTipoRecurso == (int)TipoRecurso.Tarjeta);
                if (vTarjeta == null) {
                    t = CreacionRecursos.CrearRecursoTarjeta(e.CodigoTarjeta);
                } else {
                    t = DC.REC_Recursos.First(x => x.ID == vTarjeta.IDRecurso);
                }

                // Compares entity references; when the card already belongs to this person it is
                // returned at once, before SubmitChanges.
                if (t.PAC_Persona == visita) {
                    PGMessageBox.Avisar(Properties.Resources.LaTarjetaYaEstáAsignadaAEstaMismaPersona);
                    return t;
                }

                if (t.PAC_Persona != null) {
                    if (!PGMessageBox.Preguntar(Properties.Resources.LaTarjetaYaEstáAsociadaAOtraPersonaSeBorraráLaAsociaciónAntiguaDeseaContinuar))
                    {
                        return null;
                    }

                    // Called with a null person once the user agrees to drop the card's old
                    // association.
                    AsignacionRecurso.AsignarRecursoPersona(t, null, true);
                }

                int opcion = SeleccionarOpcionAsignacionTarjeta(visita.NombreCompleto);
                // 0 means the choice dialog was not accepted; 2 releases every card the visitor
                // holds before the new one is assigned.
                if (opcion == 0)
                {
                    return null;
                }
                if (opcion == 2)
                {
                    AsignacionRecurso.LiberarTodosRecursosDeUnTipo(visita, (int)TipoRecurso.Tarjeta, true);
                }
                t = AsignacionRecurso.AsignarTarjetaOCrear(DC, e.CodigoTarjeta, visita, false, false, false);
            }

            // Changes are submitted only when a card was obtained.
            if (t != null) 
            {
                DC.SubmitChanges();
            }
            return t;
        }

        /// <summary>
        /// Returns 1 to keep earlier cards, 2 to release them first, or 0 when the dialog is not
        /// accepted; 1 is preselected.
        /// </summary>
        internal static int SeleccionarOpcionAsignacionTarjeta(string nombre)
        {
            List<ParCombo> opciones = new List<ParCombo>();
            opciones.Add(new ParCombo("Asignar la nueva tarjeta manteniendo las anteriores", 1));
            opciones.Add(new ParCombo("Liberar las tarjetas anteriores y asignar la nueva", 2));

            GestorClase gestor = new GestorClase();

            GestorClase.CampoRadioButtons radio = new GestorClase.CampoRadioButtons();
            radio.Etiqueta = "";
            radio.Nombre = "seleccion";
            radio.SetDataSource(opciones, "Texto", "Valor");
            radio.Valor = 1;
            gestor.Configuracion.Add(radio);

            int ret;
            PGDialogoModal dialogo = new PGDialogoModal();
            if (dialogo.Mostrar(string.Format("{0} ya tenía tarjetas asignadas. Seleccione una opción", nombre), "", gestor))
            {
                gestor.LeerDatosDeControles();
                ret = (int)gestor["seleccion"].Valor;
            }
            else
            {
                ret = 0;
            }

            // The dialog is disposed on both paths, after the selection has been read.
            dialogo.Dispose();

            return ret;
        }
    }
}
