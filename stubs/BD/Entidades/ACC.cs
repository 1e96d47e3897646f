// Stand-in for the product's data model (BD): accesses and access profiles.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A pass of a person through a reader, or an entry or exit recorded by hand.</summary>
    [Table(Name = "ACC_Acceso")]
    public partial class ACC_Acceso : EntidadBD
    {
        private int? _IDPersona;
        private int? _IDRecurso;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<REC_Recurso> _REC_Recurso;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        /// <summary>
        /// In the code LINQ to SQL generates, setting a foreign key column while its reference is
        /// loaded or assigned throws ForeignKeyReferenceAlreadyHasValueException. Here CambiarClave
        /// never throws: it stores the new key and drops a reference that points at a different
        /// key, so it reloads on the next read.
        /// </summary>
        [Column] public int? IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDRecurso { get => _IDRecurso; set => CambiarClave(ref _IDRecurso, value, ref _REC_Recurso); }
        [Column] public DateTime Fecha { get; set; }
        [Column] public bool Permitido { get; set; }
        [Column] public string Codigo { get; set; }
        [Column] public int IDTipoEstado { get; set; }
        [Column] public int IDTipoIdentificacion { get; set; }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_ACC_Acceso", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_ACC_Acceso", Storage = nameof(_REC_Recurso), ThisKey = nameof(IDRecurso), OtherKey = "ID", IsForeignKey = true)]
        public REC_Recurso REC_Recurso { get => Leer(ref _REC_Recurso); set => Asignar(ref _REC_Recurso, value); }
    }

    /// <summary>A person's current access profile and its validity.</summary>
    [Table(Name = "ACC_Persona")]
    public partial class ACC_Persona : EntidadBD
    {
        private int _IDPersona;
        private int? _IDPerfil;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<ACC_Perfil> _ACC_Perfil;

        [Column(IsPrimaryKey = true)] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDPerfil { get => _IDPerfil; set => CambiarClave(ref _IDPerfil, value, ref _ACC_Perfil); }
        [Column] public DateTime? FechaInicio { get; set; }
        [Column] public DateTime? FechaFin { get; set; }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_ACC_Persona", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "ACC_Perfil_ACC_Persona", Storage = nameof(_ACC_Perfil), ThisKey = nameof(IDPerfil), OtherKey = "ID", IsForeignKey = true)]
        public ACC_Perfil ACC_Perfil { get => Leer(ref _ACC_Perfil); set => Asignar(ref _ACC_Perfil, value); }
    }

    /// <summary>An access profile: the readers (resources) it opens.</summary>
    [Table(Name = "ACC_Perfil")]
    public partial class ACC_Perfil : EntidadBD
    {
        private int? _IDCalendario;
        private EntityRef<PAC_Calendario> _PAC_Calendario;
        private readonly EntitySet<ACC_Perfil_Recurso> _ACC_Perfil_Recursos;

        public ACC_Perfil()
        {
            _ACC_Perfil_Recursos = Conjunto<ACC_Perfil_Recurso>(nameof(ACC_Perfil_Recursos));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string Descripcion { get; set; }
        [Column] public bool? Temporal { get; set; }
        [Column] public bool AsignableATrabajadores { get; set; }
        [Column] public bool AsignableAClientes { get; set; }
        [Column] public bool AsignableAContactos { get; set; }
        [Column] public bool AsignableAContrata { get; set; }
        [Column] public bool AccesoAZonaPropia { get; set; }
        [Column] public bool AccesoAZonasMisClientes { get; set; }
        [Column] public int? IDCreadorPerfil { get; set; }
        [Column] public int? IDCalendario { get => _IDCalendario; set => CambiarClave(ref _IDCalendario, value, ref _PAC_Calendario); }

        [Browsable(false)]
        [Association(Name = "PAC_Calendario_ACC_Perfil", Storage = nameof(_PAC_Calendario), ThisKey = nameof(IDCalendario), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Calendario PAC_Calendario { get => Leer(ref _PAC_Calendario); set => Asignar(ref _PAC_Calendario, value); }

        [Browsable(false)]
        [Association(Name = "ACC_Perfil_ACC_Perfil_Recurso", Storage = nameof(_ACC_Perfil_Recursos), ThisKey = nameof(ID), OtherKey = nameof(ACC_Perfil_Recurso.IDPerfil))]
        public EntitySet<ACC_Perfil_Recurso> ACC_Perfil_Recursos { get => _ACC_Perfil_Recursos; set => _ACC_Perfil_Recursos.Assign(value); }
    }

    /// <summary>A reader (resource) an access profile opens.</summary>
    [Table(Name = "ACC_Perfil_Recurso")]
    public partial class ACC_Perfil_Recurso : EntidadBD
    {
        private int _IDPerfil;
        private int _IDRecurso;
        private EntityRef<ACC_Perfil> _ACC_Perfil;
        private EntityRef<REC_Recurso> _REC_Recurso;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDPerfil { get => _IDPerfil; set => CambiarClave(ref _IDPerfil, value, ref _ACC_Perfil); }
        [Column] public int IDRecurso { get => _IDRecurso; set => CambiarClave(ref _IDRecurso, value, ref _REC_Recurso); }

        [Browsable(false)]
        [Association(Name = "ACC_Perfil_ACC_Perfil_Recurso", Storage = nameof(_ACC_Perfil), ThisKey = nameof(IDPerfil), OtherKey = "ID", IsForeignKey = true)]
        public ACC_Perfil ACC_Perfil { get => Leer(ref _ACC_Perfil); set => Asignar(ref _ACC_Perfil, value); }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_ACC_Perfil_Recurso", Storage = nameof(_REC_Recurso), ThisKey = nameof(IDRecurso), OtherKey = "ID", IsForeignKey = true)]
        public REC_Recurso REC_Recurso { get => Leer(ref _REC_Recurso); set => Asignar(ref _REC_Recurso, value); }
    }

    /// <summary>A profile given to a person, with when it was given, started and ended.</summary>
    [Table(Name = "ACC_HistoricoPerfilPersona")]
    public partial class ACC_HistoricoPerfilPersona : EntidadBD
    {
        private int _IDPersona;
        private int? _IDPerfil;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<ACC_Perfil> _ACC_Perfil;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDPerfil { get => _IDPerfil; set => CambiarClave(ref _IDPerfil, value, ref _ACC_Perfil); }
        [Column] public DateTime FechaAsignacion { get; set; }
        [Column] public DateTime? FechaInicio { get; set; }
        [Column] public DateTime? FechaFin { get; set; }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_ACC_HistoricoPerfilPersona", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "ACC_Perfil_ACC_HistoricoPerfilPersona", Storage = nameof(_ACC_Perfil), ThisKey = nameof(IDPerfil), OtherKey = "ID", IsForeignKey = true)]
        public ACC_Perfil ACC_Perfil { get => Leer(ref _ACC_Perfil); set => Asignar(ref _ACC_Perfil, value); }
    }

    /// <summary>A reader and the zones it leads from and to (zone -2 is the outside).</summary>
    [Table(Name = "ACC_Lector_ZonasAcceso")]
    public partial class ACC_Lector_ZonasAcceso : EntidadBD
    {
        private int _IDRecurso;
        private EntityRef<REC_Recurso> _REC_Recurso;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDRecurso { get => _IDRecurso; set => CambiarClave(ref _IDRecurso, value, ref _REC_Recurso); }
        [Column] public int? IDZonaOrigen { get; set; }
        [Column] public int? IDZonaDestino { get; set; }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_ACC_Lector_ZonasAcceso", Storage = nameof(_REC_Recurso), ThisKey = nameof(IDRecurso), OtherKey = "ID", IsForeignKey = true)]
        public REC_Recurso REC_Recurso { get => Leer(ref _REC_Recurso); set => Asignar(ref _REC_Recurso, value); }
    }

    /// <summary>A resource type that is a reader.</summary>
    [Table(Name = "ACC_TipoRecursoLector")]
    public partial class ACC_TipoRecursoLector : EntidadBD
    {

        [Column(IsPrimaryKey = true)] public int IDTipoRecurso { get; set; }
    }
}
