// Stand-in for the common library (PAComun): giving and taking back resources (cards, UCR, TAG) and creating card resources.
using System;
using System.Linq;
using BD;
using PAComun.ConfiguracionRecursosXML;
using PGNucleo;

namespace PAComun.Clases.Recursos
{
    /// <summary>
    /// Links resources to persons and vehicles (REC_Recurso.IDPersona / IDVehiculo) on the entities'
    /// own context and keeps REC_HistoricoAsignacionRecurso: a row with the start date when a
    /// resource is given, its FechaFin set when it is taken back. The callers submit.
    /// </summary>
    public static class AsignacionRecurso
    {
        /// <summary>
        /// Gives the card with this code to the person, creating the card resource when no card has
        /// the code; a null person takes the card back from its holder. Returns the card, or null when
        /// nothing was done (empty code, unknown code for a null person, card held by someone else
        /// with soloSiLibre).
        /// </summary>
        /// <param name="liberarTarjetasAnteriores">The person gives back the other cards held.</param>
        /// <param name="soloSiLibre">Leave a card held by another person with that person.</param>
        /// <param name="enviarEvento">Tell the event server (PAEvento_RecursoAsignado) when the card changes holder.</param>
        public static REC_Recurso AsignarTarjetaOCrear(BDDataContext dc, string codigo, PAC_Persona persona,
            bool liberarTarjetasAnteriores, bool soloSiLibre = false, bool enviarEvento = false)
        {
            if (string.IsNullOrEmpty(codigo))
            {
                return null;
            }
            REC_Recurso tarjeta = dc.REC_Recursos.FirstOrDefault(r => r.IDTipoRecurso == (int)TipoRecurso.Tarjeta && r.Codigo == codigo);
            if (tarjeta == null)
            {
                if (persona == null)
                {
                    return null;
                }
                tarjeta = CreacionRecursos.NuevaTarjeta(codigo);
                dc.REC_Recursos.InsertOnSubmit(tarjeta);
            }
            PAC_Persona anterior = tarjeta.PAC_Persona;
            if (persona != null && anterior != null && anterior != persona && soloSiLibre)
            {
                return null;
            }
            AsignarRecursoPersona(tarjeta, persona, liberarTarjetasAnteriores);
            if (enviarEvento && anterior != persona)
            {
                PGFContenedorCliente.IContenedorCliente?.EnviarEventoAlServidor(new PAEvento_RecursoAsignado
                {
                    IDRecurso = tarjeta.ID,
                    IDTipoRecurso = tarjeta.IDTipoRecurso,
                    IDPersonaAnterior = anterior?.ID,
                    IDPersonaActual = persona?.ID
                });
            }
            return tarjeta;
        }

        /// <summary>
        /// Gives the resource to the person (null: takes it back from its holder), writing the history.
        /// </summary>
        /// <param name="liberarOtrosDelMismoTipo">The person gives back the other resources of this type first.</param>
        public static void AsignarRecursoPersona(REC_Recurso recurso, PAC_Persona persona, bool liberarOtrosDelMismoTipo)
        {
            if (persona != null && liberarOtrosDelMismoTipo)
            {
                foreach (REC_Recurso otro in persona.REC_Recursos.Where(r => r.IDTipoRecurso == recurso.IDTipoRecurso && r != recurso).ToList())
                {
                    AsignarRecursoPersona(otro, null, false);
                }
            }
            if (recurso.PAC_Persona == persona)
            {
                return;
            }
            DateTime ahora = DateTime.Now;
            CerrarHistorico(recurso, h => h.IDPersona.HasValue, ahora);
            recurso.PAC_Persona = persona;
            if (persona != null)
            {
                recurso.REC_HistoricoAsignacionRecursos.Add(new REC_HistoricoAsignacionRecurso { PAC_Persona = persona, Fecha = ahora });
            }
        }

        /// <summary>
        /// Gives the resource to the vehicle (null: takes it back from its vehicle), writing the history.
        /// </summary>
        /// <param name="liberarOtrosDelMismoTipo">The vehicle gives back the other resources of this type first.</param>
        public static void AsignarRecursoVehiculo(VIS_Vehiculo vehiculo, REC_Recurso recurso, bool liberarOtrosDelMismoTipo)
        {
            if (vehiculo != null && liberarOtrosDelMismoTipo)
            {
                foreach (REC_Recurso otro in vehiculo.REC_Recursos.Where(r => r.IDTipoRecurso == recurso.IDTipoRecurso && r != recurso).ToList())
                {
                    AsignarRecursoVehiculo(null, otro, false);
                }
            }
            if (recurso.VIS_Vehiculo == vehiculo)
            {
                return;
            }
            DateTime ahora = DateTime.Now;
            CerrarHistorico(recurso, h => h.IDVehiculo.HasValue, ahora);
            recurso.VIS_Vehiculo = vehiculo;
            if (vehiculo != null)
            {
                recurso.REC_HistoricoAsignacionRecursos.Add(new REC_HistoricoAsignacionRecurso { VIS_Vehiculo = vehiculo, Fecha = ahora });
            }
        }

        /// <summary>The person gives back every resource of the type (no person: nothing to do).</summary>
        /// <param name="registrarHistorico">Set the end date on the history rows of the resources given back.</param>
        public static void LiberarTodosRecursosDeUnTipo(PAC_Persona persona, int idTipoRecurso, bool registrarHistorico)
        {
            if (persona == null)
            {
                return;
            }
            DateTime ahora = DateTime.Now;
            foreach (REC_Recurso recurso in persona.REC_Recursos.Where(r => r.IDTipoRecurso == idTipoRecurso).ToList())
            {
                if (registrarHistorico)
                {
                    CerrarHistorico(recurso, h => h.IDPersona.HasValue, ahora);
                }
                recurso.PAC_Persona = null;
            }
        }

        /// <summary>The vehicle gives back every resource of the type (no vehicle: nothing to do).</summary>
        /// <param name="registrarHistorico">Set the end date on the history rows of the resources given back.</param>
        public static void LiberarTodosRecursosDeUnTipo(VIS_Vehiculo vehiculo, int idTipoRecurso, bool registrarHistorico)
        {
            if (vehiculo == null)
            {
                return;
            }
            DateTime ahora = DateTime.Now;
            foreach (REC_Recurso recurso in vehiculo.REC_Recursos.Where(r => r.IDTipoRecurso == idTipoRecurso).ToList())
            {
                if (registrarHistorico)
                {
                    CerrarHistorico(recurso, h => h.IDVehiculo.HasValue, ahora);
                }
                recurso.VIS_Vehiculo = null;
            }
        }

        /// <summary>The person gives back every card held.</summary>
        public static void DesasignarTodasTarjetas(PAC_Persona persona)
        {
            LiberarTodosRecursosDeUnTipo(persona, (int)TipoRecurso.Tarjeta, true);
        }

        /// <summary>Sets the end date on the resource's open history rows of that kind of holder.</summary>
        private static void CerrarHistorico(REC_Recurso recurso, Func<REC_HistoricoAsignacionRecurso, bool> delTitular, DateTime fecha)
        {
            foreach (REC_HistoricoAsignacionRecurso historico in recurso.REC_HistoricoAsignacionRecursos.Where(h => h.FechaFin == null && delTitular(h)))
            {
                historico.FechaFin = fecha;
            }
        }
    }

    /// <summary>Creates resources.</summary>
    public static class CreacionRecursos
    {
        /// <summary>Creates and saves a free card resource with this code, in a context of its own.</summary>
        public static REC_Recurso CrearRecursoTarjeta(string codigo)
        {
            using (var dc = new BDDataContext())
            {
                REC_Recurso tarjeta = NuevaTarjeta(codigo);
                dc.REC_Recursos.InsertOnSubmit(tarjeta);
                dc.SubmitChanges();
                return tarjeta;
            }
        }

        /// <summary>A new, unsaved card resource with this code.</summary>
        internal static REC_Recurso NuevaTarjeta(string codigo)
        {
            return new REC_Recurso
            {
                IDTipoRecurso = (int)TipoRecurso.Tarjeta,
                Nombre = "Tarjeta " + codigo,
                Codigo = codigo,
                Configuracion = ExtensionBD.Serializar(new Dispositivo_RFID { CodigoRFID = codigo })
            };
        }
    }
}
