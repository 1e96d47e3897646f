// Stand-in for the product's data model (BD): conveniences the module reads on the entities (not columns).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BD
{
    public partial class PAC_Persona
    {
        [Browsable(false)]
        public string Apellidos => string.Join(" ", new[] { Apellido1, Apellido2 }.Where(a => !string.IsNullOrWhiteSpace(a)).Select(a => a.Trim()));

        public string NombreCompleto => string.Join(" ", new[] { Nombre?.Trim(), Apellidos }.Where(a => !string.IsNullOrEmpty(a)));

        /// <summary>Contractor companies the person works for.</summary>
        public IEnumerable<CTT_Empresa> Empresas() => CTT_Empleado?.Empresas() ?? Enumerable.Empty<CTT_Empresa>();
    }

    public partial class CTT_Empleado
    {
        public IEnumerable<CTT_Empresa> Empresas() => CTT_Empresa == null ? Enumerable.Empty<CTT_Empresa>() : new[] { CTT_Empresa };

        public string NombreEmpresa() => CTT_Empresa?.Nombre ?? "";
    }

    public partial class VIS_Visita
    {
        /// <summary>Visitors' names, comma separated.</summary>
        [Browsable(false)]
        public string Visitantes => string.Join(", ", VIS_VisitaPersonas.Select(v => v.PAC_Persona?.NombreCompleto).Where(n => !string.IsNullOrEmpty(n)));

        /// <summary>When the first visitor's profile started (the visit really began); null if none has.</summary>
        [Browsable(false)]
        public DateTime? FechaInicioRealONull => VIS_VisitaPersonas.Select(v => v.ACC_HistoricoPerfilPersona?.FechaInicio).Where(f => f.HasValue).Min();

        /// <summary>The real start, or the planned start while the visit has not begun.</summary>
        [Browsable(false)]
        public DateTime FechaInicioReal => FechaInicioRealONull ?? FechaInicio;

        [Browsable(false)]
        public bool TienenAlgunComentario => VIS_VisitaPersonas.Any(v => v.TieneComentario);

        /// <summary>Comments on the visitors, one line each: "Name: comment".</summary>
        [Browsable(false)]
        public string GetComentario => string.Join(Environment.NewLine,
            VIS_VisitaPersonas.Where(v => v.TieneComentario).Select(v => v.PAC_Persona.NombreCompleto + ": " + v.GetComentario));
    }

    public partial class VIS_VisitaPersona
    {
        [Browsable(false)]
        public bool TieneComentario => !string.IsNullOrWhiteSpace(PAC_Persona?.VIS_Comentario?.Comentario);

        [Browsable(false)]
        public string GetComentario => PAC_Persona?.VIS_Comentario?.Comentario ?? "";
    }

    public partial class VIS_Vehiculo
    {
        /// <summary>Plate, and the model in brackets when known.</summary>
        [Browsable(false)]
        public string Nombre => string.IsNullOrWhiteSpace(Modelo) ? Matricula : Matricula + " (" + Modelo + ")";

        /// <summary>Name of the current driver, shown read-only on the vehicle form.</summary>
        public string Conductor => PAC_Persona?.NombreCompleto ?? "";
    }
}
