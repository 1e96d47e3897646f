// Stand-in for the product's data model (BD): resources (cards, readers...).
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A resource: card, UCR, TAG, reader... held by a person or a vehicle.</summary>
    [Table(Name = "REC_Recurso")]
    public partial class REC_Recurso : EntidadBD
    {
        private int _IDTipoRecurso;
        private int? _IDPersona;
        private int? _IDVehiculo;
        private int? _IDZona;
        private int? _IDRecursoPadre;
        private EntityRef<REC_TipoRecurso> _REC_TipoRecurso;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<VIS_Vehiculo> _VIS_Vehiculo;
        private EntityRef<PLA_Zona> _PLA_Zona;
        private EntityRef<REC_Recurso> _IDRecursoPadreREC_Recurso;
        private readonly EntitySet<ACC_Lector_ZonasAcceso> _ACC_Lector_ZonasAccesos;
        private readonly EntitySet<REC_HistoricoAsignacionRecurso> _REC_HistoricoAsignacionRecursos;

        public REC_Recurso()
        {
            _ACC_Lector_ZonasAccesos = Conjunto<ACC_Lector_ZonasAcceso>(nameof(ACC_Lector_ZonasAccesos));
            _REC_HistoricoAsignacionRecursos = Conjunto<REC_HistoricoAsignacionRecurso>(nameof(REC_HistoricoAsignacionRecursos));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string Descripcion { get; set; }
        [Column] public string Codigo { get; set; }
        [Column] public string NSerie { get; set; }
        [Column] public string Configuracion { get; set; }
        [Column] public int IDTipoRecurso { get => _IDTipoRecurso; set => CambiarClave(ref _IDTipoRecurso, value, ref _REC_TipoRecurso); }
        [Column] public int? IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDVehiculo { get => _IDVehiculo; set => CambiarClave(ref _IDVehiculo, value, ref _VIS_Vehiculo); }
        [Column] public int? IDZona { get => _IDZona; set => CambiarClave(ref _IDZona, value, ref _PLA_Zona); }
        [Column] public int? IDRecursoPadre { get => _IDRecursoPadre; set => CambiarClave(ref _IDRecursoPadre, value, ref _IDRecursoPadreREC_Recurso); }

        [Browsable(false)]
        [Association(Name = "REC_TipoRecurso_REC_Recurso", Storage = nameof(_REC_TipoRecurso), ThisKey = nameof(IDTipoRecurso), OtherKey = "ID", IsForeignKey = true)]
        public REC_TipoRecurso REC_TipoRecurso { get => Leer(ref _REC_TipoRecurso); set => Asignar(ref _REC_TipoRecurso, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_REC_Recurso", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_REC_Recurso", Storage = nameof(_VIS_Vehiculo), ThisKey = nameof(IDVehiculo), OtherKey = "ID", IsForeignKey = true)]
        public VIS_Vehiculo VIS_Vehiculo { get => Leer(ref _VIS_Vehiculo); set => Asignar(ref _VIS_Vehiculo, value); }

        [Browsable(false)]
        [Association(Name = "PLA_Zona_REC_Recurso", Storage = nameof(_PLA_Zona), ThisKey = nameof(IDZona), OtherKey = "ID", IsForeignKey = true)]
        public PLA_Zona PLA_Zona { get => Leer(ref _PLA_Zona); set => Asignar(ref _PLA_Zona, value); }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_REC_Recurso", Storage = nameof(_IDRecursoPadreREC_Recurso), ThisKey = nameof(IDRecursoPadre), OtherKey = "ID", IsForeignKey = true)]
        public REC_Recurso IDRecursoPadreREC_Recurso { get => Leer(ref _IDRecursoPadreREC_Recurso); set => Asignar(ref _IDRecursoPadreREC_Recurso, value); }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_ACC_Lector_ZonasAcceso", Storage = nameof(_ACC_Lector_ZonasAccesos), ThisKey = nameof(ID), OtherKey = nameof(ACC_Lector_ZonasAcceso.IDRecurso))]
        public EntitySet<ACC_Lector_ZonasAcceso> ACC_Lector_ZonasAccesos { get => _ACC_Lector_ZonasAccesos; set => _ACC_Lector_ZonasAccesos.Assign(value); }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_REC_HistoricoAsignacionRecurso", Storage = nameof(_REC_HistoricoAsignacionRecursos), ThisKey = nameof(ID), OtherKey = nameof(REC_HistoricoAsignacionRecurso.IDRecurso))]
        public EntitySet<REC_HistoricoAsignacionRecurso> REC_HistoricoAsignacionRecursos { get => _REC_HistoricoAsignacionRecursos; set => _REC_HistoricoAsignacionRecursos.Assign(value); }
    }

    /// <summary>A resource type (-2 card, -3 UCR, -31 TAG...).</summary>
    [Table(Name = "REC_TipoRecurso")]
    public partial class REC_TipoRecurso : EntidadBD
    {
        private int? _IDImagen;
        private EntityRef<PAC_Imagen> _PAC_Imagen;

        [Column(IsPrimaryKey = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public int? IDImagen { get => _IDImagen; set => CambiarClave(ref _IDImagen, value, ref _PAC_Imagen); }

        [Browsable(false)]
        [Association(Name = "PAC_Imagen_REC_TipoRecurso", Storage = nameof(_PAC_Imagen), ThisKey = nameof(IDImagen), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Imagen PAC_Imagen { get => Leer(ref _PAC_Imagen); set => Asignar(ref _PAC_Imagen, value); }
    }

    /// <summary>A resource given to a person or a vehicle (FechaFin: when it was taken back).</summary>
    [Table(Name = "REC_HistoricoAsignacionRecurso")]
    public partial class REC_HistoricoAsignacionRecurso : EntidadBD
    {
        private int _IDRecurso;
        private int? _IDPersona;
        private int? _IDVehiculo;
        private EntityRef<REC_Recurso> _REC_Recurso;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<VIS_Vehiculo> _VIS_Vehiculo;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDRecurso { get => _IDRecurso; set => CambiarClave(ref _IDRecurso, value, ref _REC_Recurso); }
        [Column] public int? IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDVehiculo { get => _IDVehiculo; set => CambiarClave(ref _IDVehiculo, value, ref _VIS_Vehiculo); }
        [Column] public DateTime Fecha { get; set; }
        [Column] public DateTime? FechaFin { get; set; }

        [Browsable(false)]
        [Association(Name = "REC_Recurso_REC_HistoricoAsignacionRecurso", Storage = nameof(_REC_Recurso), ThisKey = nameof(IDRecurso), OtherKey = "ID", IsForeignKey = true)]
        public REC_Recurso REC_Recurso { get => Leer(ref _REC_Recurso); set => Asignar(ref _REC_Recurso, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_REC_HistoricoAsignacionRecurso", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_REC_HistoricoAsignacionRecurso", Storage = nameof(_VIS_Vehiculo), ThisKey = nameof(IDVehiculo), OtherKey = "ID", IsForeignKey = true)]
        public VIS_Vehiculo VIS_Vehiculo { get => Leer(ref _VIS_Vehiculo); set => Asignar(ref _VIS_Vehiculo, value); }
    }
}
