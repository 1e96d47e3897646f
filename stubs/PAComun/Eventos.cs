// Stand-in for the common library (PAComun, Eventos): the events the visits module sends and receives through the host's event server.
using System;
using System.Collections.Generic;
using PGNucleo;

namespace PAComun.ServicioIntegracionMatrix
{
    /// <summary>Result a reader gives for a card read (the gate accepts the codes 4 to 6).</summary>
    public enum TipoResultadoPasoTarjeta
    {
        Denegado = 1,
        Correcto = 4
    }

    /// <summary>A card was read on a reader (turnstile, issue or return desk).</summary>
    public class PasoTarjeta : PGEvento
    {
        /// <summary>Serial number of the reader; it ends with the reader's REC_Recurso.NSerie.</summary>
        public string NumeroSerie { get; set; }

        /// <summary>Code of the card read.</summary>
        public string CodigoTarjeta { get; set; }

        /// <summary>The reader's verdict; a plain read is Correcto.</summary>
        public TipoResultadoPasoTarjeta Resultado { get; set; } = TipoResultadoPasoTarjeta.Correcto;
    }
}

namespace PAComun.Clases.ModuloGestionVisitas
{
    /// <summary>A visit was created, changed or deleted.</summary>
    public class PGEvento_ActualizacionVisita : PGEvento
    {
        /// <summary>
        /// What was done. The senders' names and the receivers' names for one action share a value,
        /// so they reach the same branch.
        /// </summary>
        public enum Accion
        {
            Insertar = 1,
            Nueva = Insertar,
            Creacion = Insertar,
            Modificar = 2,
            GuardarVisita = Modificar,
            Edicion = Modificar,
            Eliminar = 3
        }

        public int IDVisita { get; set; }

        public Accion AccionRealizada { get; set; }
    }
}

namespace PAComun.Clases
{
    /// <summary>A resource was changed (e.g. a reader's settings); readers of the types -21, -22, -24 make the gate reload its readers.</summary>
    public class PAEvento_RecursoModificado : PGEvento
    {
        public int IDTipoRecurso { get; set; }
    }

    /// <summary>A resource changed holder.</summary>
    public class PAEvento_RecursoAsignado : PGEvento
    {
        public int IDRecurso { get; set; }

        public int IDTipoRecurso { get; set; }

        /// <summary>The person who held it before, if any.</summary>
        public int? IDPersonaAnterior { get; set; }

        /// <summary>The person who holds it now, if any.</summary>
        public int? IDPersonaActual { get; set; }
    }
}

namespace PAComun.ModuloGestionAccesos
{
    /// <summary>The access rights of these persons may have changed.</summary>
    public class Evento_CambioAccesosPersonas : PGEvento
    {
        public List<int> IDPersonas { get; set; }
    }
}

namespace Eventos
{
    /// <summary>A person entered or left through a gate post without a reader's own event (button, desk, another post).</summary>
    public class PGEvento_AccesoManual : PGEvento
    {
        /// <summary>Gate post (VIS_PuestoEntrada) that recorded it; 0 or less counts as every post's.</summary>
        public int IDPuestoSeguridad { get; set; }

        public int IDPersona { get; set; }

        public bool EsEntrada { get; set; }

        public DateTime Fecha { get; set; }
    }

    /// <summary>A visitor's visit was finished at a gate post.</summary>
    public class PGEvento_FinalizarVisita : PGEvento
    {
        public int IDPuestoSeguridad { get; set; }

        public int IDPersona { get; set; }

        public int IDVisita { get; set; }

        public DateTime Fecha { get; set; }
    }
}
