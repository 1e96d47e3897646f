// Stand-in for the product's data model (BD): visits, vehicles, gate posts.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A visit: contact person, company, dates and its visitors.</summary>
    [Table(Name = "VIS_Visita")]
    public partial class VIS_Visita : EntidadBD
    {
        private int? _IDPersonaContacto;
        private int? _IDVehiculo;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<VIS_Vehiculo> _VIS_Vehiculo;
        private readonly EntitySet<VIS_VisitaPersona> _VIS_VisitaPersonas;

        public VIS_Visita()
        {
            _VIS_VisitaPersonas = Conjunto<VIS_VisitaPersona>(nameof(VIS_VisitaPersonas));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column(IsDbGenerated = true)] public string Codigo { get; set; }
        [Column] public DateTime FechaInicio { get; set; }
        [Column] public DateTime? FechaFin { get; set; }
        [Column] public string Empresa { get; set; }
        [Column] public string Observaciones { get; set; }
        [Column] public int? IDPersonaContacto { get => _IDPersonaContacto; set => CambiarClave(ref _IDPersonaContacto, value, ref _PAC_Persona); }
        [Column] public int? IDPersonalSupervisor { get; set; }
        [Column] public int? IDVehiculo { get => _IDVehiculo; set => CambiarClave(ref _IDVehiculo, value, ref _VIS_Vehiculo); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_Visita", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersonaContacto), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_VIS_Visita", Storage = nameof(_VIS_Vehiculo), ThisKey = nameof(IDVehiculo), OtherKey = "ID", IsForeignKey = true)]
        public VIS_Vehiculo VIS_Vehiculo { get => Leer(ref _VIS_Vehiculo); set => Asignar(ref _VIS_Vehiculo, value); }

        [Browsable(false)]
        [Association(Name = "VIS_Visita_VIS_VisitaPersona", Storage = nameof(_VIS_VisitaPersonas), ThisKey = nameof(ID), OtherKey = nameof(VIS_VisitaPersona.IDVisita))]
        public EntitySet<VIS_VisitaPersona> VIS_VisitaPersonas { get => _VIS_VisitaPersonas; set => _VIS_VisitaPersonas.Assign(value); }
    }

    /// <summary>A visitor of a visit, with the access profile given for it.</summary>
    [Table(Name = "VIS_VisitaPersona")]
    public partial class VIS_VisitaPersona : EntidadBD
    {
        private int _IDVisita;
        private int _IDPersona;
        private int? _IDPerfil;
        private int? _IDHistoricoPerfilPersona;
        private EntityRef<VIS_Visita> _VIS_Visita;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<ACC_Perfil> _ACC_Perfil;
        private EntityRef<ACC_HistoricoPerfilPersona> _ACC_HistoricoPerfilPersona;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDVisita { get => _IDVisita; set => CambiarClave(ref _IDVisita, value, ref _VIS_Visita); }
        [Column] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDPerfil { get => _IDPerfil; set => CambiarClave(ref _IDPerfil, value, ref _ACC_Perfil); }
        [Column] public int? IDHistoricoPerfilPersona { get => _IDHistoricoPerfilPersona; set => CambiarClave(ref _IDHistoricoPerfilPersona, value, ref _ACC_HistoricoPerfilPersona); }
        [Column] public bool VisitaFinalizada { get; set; }
        [Column] public int? IDGarita { get; set; }
        [Column] public int EliminarPerfil { get; set; }

        [Browsable(false)]
        [Association(Name = "VIS_Visita_VIS_VisitaPersona", Storage = nameof(_VIS_Visita), ThisKey = nameof(IDVisita), OtherKey = "ID", IsForeignKey = true)]
        public VIS_Visita VIS_Visita { get => Leer(ref _VIS_Visita); set => Asignar(ref _VIS_Visita, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_VisitaPersona", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "ACC_Perfil_VIS_VisitaPersona", Storage = nameof(_ACC_Perfil), ThisKey = nameof(IDPerfil), OtherKey = "ID", IsForeignKey = true)]
        public ACC_Perfil ACC_Perfil { get => Leer(ref _ACC_Perfil); set => Asignar(ref _ACC_Perfil, value); }

        [Browsable(false)]
        [Association(Name = "ACC_HistoricoPerfilPersona_VIS_VisitaPersona", Storage = nameof(_ACC_HistoricoPerfilPersona), ThisKey = nameof(IDHistoricoPerfilPersona), OtherKey = "ID", IsForeignKey = true)]
        public ACC_HistoricoPerfilPersona ACC_HistoricoPerfilPersona { get => Leer(ref _ACC_HistoricoPerfilPersona); set => Asignar(ref _ACC_HistoricoPerfilPersona, value); }
    }

    /// <summary>A vehicle and its current driver.</summary>
    [Table(Name = "VIS_Vehiculo")]
    public partial class VIS_Vehiculo : EntidadBD
    {
        private int? _IDPersonaConductor;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private readonly EntitySet<VIS_HistoricoConductor> _VIS_HistoricoConductors;
        private readonly EntitySet<REC_Recurso> _REC_Recursos;

        public VIS_Vehiculo()
        {
            _VIS_HistoricoConductors = Conjunto<VIS_HistoricoConductor>(nameof(VIS_HistoricoConductors));
            _REC_Recursos = Conjunto<REC_Recurso>(nameof(REC_Recursos));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Matricula { get; set; }
        [Column] public string Modelo { get; set; }
        [Column] public string Color { get; set; }
        [Column] public string Observaciones { get; set; }
        [Column] public int? IDPersonaConductor { get => _IDPersonaConductor; set => CambiarClave(ref _IDPersonaConductor, value, ref _PAC_Persona); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_Vehiculo", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersonaConductor), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_VIS_HistoricoConductor", Storage = nameof(_VIS_HistoricoConductors), ThisKey = nameof(ID), OtherKey = nameof(VIS_HistoricoConductor.IDVehiculo))]
        public EntitySet<VIS_HistoricoConductor> VIS_HistoricoConductors { get => _VIS_HistoricoConductors; set => _VIS_HistoricoConductors.Assign(value); }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_REC_Recurso", Storage = nameof(_REC_Recursos), ThisKey = nameof(ID), OtherKey = nameof(REC_Recurso.IDVehiculo))]
        public EntitySet<REC_Recurso> REC_Recursos { get => _REC_Recursos; set => _REC_Recursos.Assign(value); }
    }

    /// <summary>A change of a vehicle's driver (no person: the driver was removed).</summary>
    [Table(Name = "VIS_HistoricoConductor")]
    public partial class VIS_HistoricoConductor : EntidadBD
    {
        private int _IDVehiculo;
        private int? _IDPersona;
        private EntityRef<VIS_Vehiculo> _VIS_Vehiculo;
        private EntityRef<PAC_Persona> _PAC_Persona;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDVehiculo { get => _IDVehiculo; set => CambiarClave(ref _IDVehiculo, value, ref _VIS_Vehiculo); }
        [Column] public int? IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public DateTime Fecha { get; set; }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_VIS_HistoricoConductor", Storage = nameof(_VIS_Vehiculo), ThisKey = nameof(IDVehiculo), OtherKey = "ID", IsForeignKey = true)]
        public VIS_Vehiculo VIS_Vehiculo { get => Leer(ref _VIS_Vehiculo); set => Asignar(ref _VIS_Vehiculo, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_HistoricoConductor", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }
    }

    /// <summary>The gate's comment on a person (one per person).</summary>
    [Table(Name = "VIS_Comentario")]
    public partial class VIS_Comentario : EntidadBD
    {
        private int _IDPersona;
        private EntityRef<PAC_Persona> _PAC_Persona;

        [Column(IsPrimaryKey = true)] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public string Comentario { get; set; }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_Comentario", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }
    }

    /// <summary>A gate post, found by the MAC address of its computer.</summary>
    [Table(Name = "VIS_PuestoEntrada")]
    public partial class VIS_PuestoEntrada : EntidadBD
    {
        private readonly EntitySet<VIS_PuestoEntrada_Lector> _VIS_PuestoEntrada_Lectors;

        public VIS_PuestoEntrada()
        {
            _VIS_PuestoEntrada_Lectors = Conjunto<VIS_PuestoEntrada_Lector>(nameof(VIS_PuestoEntrada_Lectors));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string MAC { get; set; }

        [Browsable(false)]
        [Association(Name = "VIS_PuestoEntrada_VIS_PuestoEntrada_Lector", Storage = nameof(_VIS_PuestoEntrada_Lectors), ThisKey = nameof(ID), OtherKey = nameof(VIS_PuestoEntrada_Lector.IDPuestoEntrada))]
        public EntitySet<VIS_PuestoEntrada_Lector> VIS_PuestoEntrada_Lectors { get => _VIS_PuestoEntrada_Lectors; set => _VIS_PuestoEntrada_Lectors.Assign(value); }
    }

    /// <summary>A reader (REC_Recurso) belonging to a gate post.</summary>
    [Table(Name = "VIS_PuestoEntrada_Lector")]
    public partial class VIS_PuestoEntrada_Lector : EntidadBD
    {
        private int _IDPuestoEntrada;
        private EntityRef<VIS_PuestoEntrada> _VIS_PuestoEntrada;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDPuestoEntrada { get => _IDPuestoEntrada; set => CambiarClave(ref _IDPuestoEntrada, value, ref _VIS_PuestoEntrada); }
        [Column] public int IDLector { get; set; }

        [Browsable(false)]
        [Association(Name = "VIS_PuestoEntrada_VIS_PuestoEntrada_Lector", Storage = nameof(_VIS_PuestoEntrada), ThisKey = nameof(IDPuestoEntrada), OtherKey = "ID", IsForeignKey = true)]
        public VIS_PuestoEntrada VIS_PuestoEntrada { get => Leer(ref _VIS_PuestoEntrada); set => Asignar(ref _VIS_PuestoEntrada, value); }
    }
}
