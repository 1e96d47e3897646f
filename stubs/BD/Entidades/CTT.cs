// Stand-in for the product's data model (BD): contractors.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A contractor entity (Tipo: 1 company, 2 vehicle, 3 employee) whose documents are checked.</summary>
    [Table(Name = "CTT_Entidad")]
    public partial class CTT_Entidad : EntidadBD
    {
        private readonly EntitySet<CTT_Empleado> _CTT_Empleados;
        private readonly EntitySet<CTT_Vehiculo> _CTT_Vehiculos;

        public CTT_Entidad()
        {
            _CTT_Empleados = Conjunto<CTT_Empleado>(nameof(CTT_Empleados));
            _CTT_Vehiculos = Conjunto<CTT_Vehiculo>(nameof(CTT_Vehiculos));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int Tipo { get; set; }

        [Browsable(false)]
        [Association(Name = "CTT_Entidad_CTT_Empleado", Storage = nameof(_CTT_Empleados), ThisKey = nameof(ID), OtherKey = nameof(CTT_Empleado.IDEntidad))]
        public EntitySet<CTT_Empleado> CTT_Empleados { get => _CTT_Empleados; set => _CTT_Empleados.Assign(value); }

        [Browsable(false)]
        [Association(Name = "CTT_Entidad_CTT_Vehiculo", Storage = nameof(_CTT_Vehiculos), ThisKey = nameof(ID), OtherKey = nameof(CTT_Vehiculo.IDEntidad))]
        public EntitySet<CTT_Vehiculo> CTT_Vehiculos { get => _CTT_Vehiculos; set => _CTT_Vehiculos.Assign(value); }
    }

    /// <summary>An employee of a contractor company.</summary>
    [Table(Name = "CTT_Empleado")]
    public partial class CTT_Empleado : EntidadBD
    {
        private int _IDEntidad;
        private int _IDPersona;
        private int? _IDEmpresa;
        private EntityRef<CTT_Entidad> _CTT_Entidad;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<CTT_Empresa> _CTT_Empresa;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDEntidad { get => _IDEntidad; set => CambiarClave(ref _IDEntidad, value, ref _CTT_Entidad); }
        [Column] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDEmpresa { get => _IDEmpresa; set => CambiarClave(ref _IDEmpresa, value, ref _CTT_Empresa); }

        [Browsable(false)]
        [Association(Name = "CTT_Entidad_CTT_Empleado", Storage = nameof(_CTT_Entidad), ThisKey = nameof(IDEntidad), OtherKey = "ID", IsForeignKey = true)]
        public CTT_Entidad CTT_Entidad { get => Leer(ref _CTT_Entidad); set => Asignar(ref _CTT_Entidad, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_CTT_Empleado", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "CTT_Empresa_CTT_Empleado", Storage = nameof(_CTT_Empresa), ThisKey = nameof(IDEmpresa), OtherKey = "ID", IsForeignKey = true)]
        public CTT_Empresa CTT_Empresa { get => Leer(ref _CTT_Empresa); set => Asignar(ref _CTT_Empresa, value); }
    }

    /// <summary>A contractor company.</summary>
    [Table(Name = "CTT_Empresa")]
    public partial class CTT_Empresa : EntidadBD
    {

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDEntidad { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string CIF { get; set; }
    }

    /// <summary>A vehicle of a contractor company.</summary>
    [Table(Name = "CTT_Vehiculo")]
    public partial class CTT_Vehiculo : EntidadBD
    {
        private int _IDEntidad;
        private int _IDVehiculo;
        private int _IDEmpresa;
        private EntityRef<CTT_Entidad> _CTT_Entidad;
        private EntityRef<VIS_Vehiculo> _VIS_Vehiculo;
        private EntityRef<CTT_Empresa> _CTT_Empresa;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int IDEntidad { get => _IDEntidad; set => CambiarClave(ref _IDEntidad, value, ref _CTT_Entidad); }
        [Column] public int IDVehiculo { get => _IDVehiculo; set => CambiarClave(ref _IDVehiculo, value, ref _VIS_Vehiculo); }
        [Column] public int IDEmpresa { get => _IDEmpresa; set => CambiarClave(ref _IDEmpresa, value, ref _CTT_Empresa); }

        [Browsable(false)]
        [Association(Name = "CTT_Entidad_CTT_Vehiculo", Storage = nameof(_CTT_Entidad), ThisKey = nameof(IDEntidad), OtherKey = "ID", IsForeignKey = true)]
        public CTT_Entidad CTT_Entidad { get => Leer(ref _CTT_Entidad); set => Asignar(ref _CTT_Entidad, value); }

        [Browsable(false)]
        [Association(Name = "VIS_Vehiculo_CTT_Vehiculo", Storage = nameof(_VIS_Vehiculo), ThisKey = nameof(IDVehiculo), OtherKey = "ID", IsForeignKey = true)]
        public VIS_Vehiculo VIS_Vehiculo { get => Leer(ref _VIS_Vehiculo); set => Asignar(ref _VIS_Vehiculo, value); }

        [Browsable(false)]
        [Association(Name = "CTT_Empresa_CTT_Vehiculo", Storage = nameof(_CTT_Empresa), ThisKey = nameof(IDEmpresa), OtherKey = "ID", IsForeignKey = true)]
        public CTT_Empresa CTT_Empresa { get => Leer(ref _CTT_Empresa); set => Asignar(ref _CTT_Empresa, value); }
    }
}
