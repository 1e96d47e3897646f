/*
 * Holds plain data classes nested in FGarita. Lector describes a reader resource and its role.
 * EnInterior describes a visitor, vehicle or employee currently inside. DocumentosEntidad carries
 * a document's state for an entity. VisitaHoy turns a VIS_Visita into a grid row: it copies names
 * and dates into strings and picks status icons from the shared static bitmaps. UpdateVisita
 * refreshes a row only when the visit IDs match.
 */
using BD;
using Modulo_Contratas;
using Modulo_GestionRecursos;
using PAComun;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using PGNucleo;
using PGNucleo.Clases;
using PGNucleo.Properties;
using Action = System.Action;

namespace Modulo_GestionVisitas
{
    public partial class FGarita : PGVentanaConfiguracion, PGIFormularioConfiguracion, PGIReceptorEventos
    {
        public class Lector
        {
            public int IDRecurso { get; set; }
            public string NSerie { get; set; }
            public bool EsEntrada { get; set; }
            public bool AltaBajaTarjetas { get; set; }
            public int IDPuestoSeguridad { get; set; }
        }
        public class EnInterior
        {
            public enum TipoEnInterior { Visita, Vehiculo, EmpleadoExterno, EmpleadoPropio }
            public int ID { get; set; }
            public String Documento { get; set; }
            public String Nombre { get; set; }
            public String Empresa { get; set; }
            public DateTime FechaEntrada { get; set; }
            public String Perfil { get; set; }
            public String Tarjeta { get; set; }
            public TipoEnInterior Tipo { get; set; }
            public int IDGarita { get; set; }
        }

        /// <summary>
        /// These source images are static and shared. Each row gets its own resized copy through
        /// GenerarBitmapDeImagen, so rows never hold these instances directly.
        /// </summary>
        static Bitmap _ImagenVisitaSinIniciar = PAComun.Properties.Resources.Reloj3;
        static Bitmap _ImagenVisitaFueraConTarjeta = PAComun.Properties.Resources.Presencia_Fichaje;
        static Bitmap _ImagenVisitaDentro = Resources.okMini;
        static Bitmap _ImagenVisitaFinalizada = Resources.Exit2;
        Bitmap _ImagenDocError = Resources.Error;
        Bitmap _ImagenDocCorrecto = Resources.okMini;
        static Bitmap _ImagenVisitaWarning = Resources.warnMini;

        public class VisitaHoy
        {
            [Browsable(false)]
            public int ID { get; set; }
            [Browsable(false)]
            public string Comentario { get; set; }
            [Browsable(false)]
            public List<int> ListaVisitantes { get; set; }


            public Bitmap Estado { get; set; }

            public Bitmap Tarjetas { get; set; }
            public Bitmap Warning { get; set; }
            public string Visitantes { get; set; }
            public string Vehiculo { get; set; }
            public string VisitaA { get; set; }
            public DateTime FechaPrevista { get; set; }
            public string FechaInicio { get; set; }
            public string FechaFin { get; set; }

            /// <summary>
            /// Works out the card flag itself: it is true when any visitor's person has at least
            /// one resource of type Tarjeta. This walks each visitor's resource list.
            /// </summary>
            public VisitaHoy(VIS_Visita v)
            {
                ID = v.ID;
                UpdateVisita(v, v.VIS_VisitaPersonas.Any(x => x.PAC_Persona.REC_Recursos.Where(r => r.IDTipoRecurso == (int)TipoRecurso.Tarjeta).Count() > 0));
            }

            /// <summary>
            /// Takes the card flag from the caller, so one query can compute it for many visits
            /// instead of one query per visit.
            /// </summary>
            public VisitaHoy(VIS_Visita v, bool hayTarjetasAsociadas)
            {
                this.ID = v.ID;

                this.UpdateVisita(v, hayTarjetasAsociadas);
            }

            /// <summary>
            /// Returns false and changes nothing when the visit's ID differs from this row's, so a
            /// row is only refreshed from its own visit.
            /// </summary>
            public bool UpdateVisita(VIS_Visita v, bool hayTarjetasAsociadas)
            {
                if (this.ID != v.ID)
                    return false;
                this.VisitaA = v.PAC_Persona == null ? "" : v.PAC_Persona.NombreCompleto;
                this.Visitantes = v.Visitantes;
                this.ListaVisitantes =v.VIS_VisitaPersonas.Select(x => x.IDPersona).ToList();
                this.Vehiculo = v.VIS_Vehiculo == null ? "" : v.VIS_Vehiculo.Nombre;
                this.FechaPrevista = v.FechaInicio;
                this.FechaFin = v.FechaFin == null ? "" : v.FechaFin.ToString();
                // FechaInicio stays empty while FechaInicioRealONull is null, and the status check
                // below relies on this.
                this.FechaInicio = v.FechaInicioRealONull == null
                    ? ""
                    : v.FechaInicioReal.ToString();

                //Hay registro de entrada?
                if (v.FechaFin != null)
                {
                    // The checks run in order. An end date wins, so a visit that has started and
                    // ended shows the finished icon. Otherwise an empty start shows "not started",
                    // and anything else shows "inside".
                    this.Estado = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaFinalizada, new Size(22, 22));
                }
                else if (string.IsNullOrEmpty(this.FechaInicio.ToString()))
                {
                    this.Estado = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaSinIniciar, new Size(22, 22));
                }
                else
                {
                    this.Estado = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaDentro, new Size(22, 22));
                }
                // Only visits with a comment carry comment text; otherwise Comentario is emptied.
                if(v.TienenAlgunComentario)
                {
                    this.Comentario = v.GetComentario;
                    this.Warning = PGUtilidades.GenerarBitmapDeImagen((_ImagenVisitaWarning), new Size(22, 22));
                }
                else
                {
                    this.Comentario = null;
                    // A 1x1 bitmap instead of null leaves the warning cell visually blank while
                    // still giving it an image; Tarjetas below uses the same approach.
                    this.Warning = PGUtilidades.GenerarBitmapDeImagen((_ImagenVisitaWarning), new Size(1, 1));
                }
                if (hayTarjetasAsociadas)
                {
                    this.Tarjetas = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaFueraConTarjeta, new Size(21, 21));
                }
                else
                {
                    this.Tarjetas = PGUtilidades.GenerarBitmapDeImagen(_ImagenVisitaFueraConTarjeta, new Size(1, 1));
                }
                return true;
            }

            public bool UpdateVisita(VIS_Visita v)
            {
                // Works out the card flag the same way as the one-argument constructor.
                return UpdateVisita(v, v.VIS_VisitaPersonas.Any(x => x.PAC_Persona.REC_Recursos.Where(r => r.IDTipoRecurso == (int)TipoRecurso.Tarjeta).Count() > 0));
            }
        }

        public class DocumentosEntidad
        {
            public int IDEntidad { get; set; }
            public int IDTipoDocumento { get; set; }
            public int IDTipoEntidad { get; set; }
            public int IDEstado { get; set; }
            public int Error { get; set; }

            public string NombreDoc { get; set; }
            public string NombreTipoEntidad { get; set; }
            public string NombreEntidad { get; set; }
            public string SituacionDocumento { get; set; }
        }
    }
}
