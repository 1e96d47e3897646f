// Stand-in for the product's data model (BD): persons, images, calendars.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A person: visitor, contact, worker, contractor employee, driver.</summary>
    [Table(Name = "PAC_Persona")]
    public partial class PAC_Persona : EntidadBD
    {
        private int? _IDImagen;
        private EntityRef<PAC_Imagen> _PAC_Imagen;
        private EntityRef<ACC_Persona> _ACC_Persona;
        private EntityRef<CTT_Empleado> _CTT_Empleado;
        private EntityRef<VIS_Comentario> _VIS_Comentario;
        private EntityRef<TRA_Trabajador> _TRA_Trabajador;
        private EntityRef<CLI_Cliente> _CLI_Cliente;
        private EntityRef<CLI_Contacto> _CLI_Contacto;
        private readonly EntitySet<REC_Recurso> _REC_Recursos;
        private readonly EntitySet<VIS_VisitaPersona> _VIS_VisitaPersonas;
        private readonly EntitySet<ACC_Acceso> _ACC_Accesos;

        public PAC_Persona()
        {
            _REC_Recursos = Conjunto<REC_Recurso>(nameof(REC_Recursos));
            _VIS_VisitaPersonas = Conjunto<VIS_VisitaPersona>(nameof(VIS_VisitaPersonas));
            _ACC_Accesos = Conjunto<ACC_Acceso>(nameof(ACC_Accesos));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string Apellido1 { get; set; }
        [Column] public string Apellido2 { get; set; }
        [Column] public string Documento { get; set; }
        [Column] public int IDTipoDocumento { get; set; }
        [Column] public int? IDImagen { get => _IDImagen; set => CambiarClave(ref _IDImagen, value, ref _PAC_Imagen); }

        [Browsable(false)]
        [Association(Name = "PAC_Imagen_PAC_Persona", Storage = nameof(_PAC_Imagen), ThisKey = nameof(IDImagen), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Imagen PAC_Imagen { get => Leer(ref _PAC_Imagen); set => Asignar(ref _PAC_Imagen, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_ACC_Persona", Storage = nameof(_ACC_Persona), ThisKey = nameof(ID), OtherKey = nameof(ACC_Persona.IDPersona))]
        public ACC_Persona ACC_Persona { get => Leer(ref _ACC_Persona); set => Asignar(ref _ACC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_CTT_Empleado", Storage = nameof(_CTT_Empleado), ThisKey = nameof(ID), OtherKey = nameof(CTT_Empleado.IDPersona))]
        public CTT_Empleado CTT_Empleado { get => Leer(ref _CTT_Empleado); set => Asignar(ref _CTT_Empleado, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_Comentario", Storage = nameof(_VIS_Comentario), ThisKey = nameof(ID), OtherKey = nameof(VIS_Comentario.IDPersona))]
        public VIS_Comentario VIS_Comentario { get => Leer(ref _VIS_Comentario); set => Asignar(ref _VIS_Comentario, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_TRA_Trabajador", Storage = nameof(_TRA_Trabajador), ThisKey = nameof(ID), OtherKey = nameof(TRA_Trabajador.IDPersona))]
        public TRA_Trabajador TRA_Trabajador { get => Leer(ref _TRA_Trabajador); set => Asignar(ref _TRA_Trabajador, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_CLI_Cliente", Storage = nameof(_CLI_Cliente), ThisKey = nameof(ID), OtherKey = nameof(CLI_Cliente.IDPersona))]
        public CLI_Cliente CLI_Cliente { get => Leer(ref _CLI_Cliente); set => Asignar(ref _CLI_Cliente, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_CLI_Contacto", Storage = nameof(_CLI_Contacto), ThisKey = nameof(ID), OtherKey = nameof(CLI_Contacto.IDPersona))]
        public CLI_Contacto CLI_Contacto { get => Leer(ref _CLI_Contacto); set => Asignar(ref _CLI_Contacto, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_REC_Recurso", Storage = nameof(_REC_Recursos), ThisKey = nameof(ID), OtherKey = nameof(REC_Recurso.IDPersona))]
        public EntitySet<REC_Recurso> REC_Recursos { get => _REC_Recursos; set => _REC_Recursos.Assign(value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_VIS_VisitaPersona", Storage = nameof(_VIS_VisitaPersonas), ThisKey = nameof(ID), OtherKey = nameof(VIS_VisitaPersona.IDPersona))]
        public EntitySet<VIS_VisitaPersona> VIS_VisitaPersonas { get => _VIS_VisitaPersonas; set => _VIS_VisitaPersonas.Assign(value); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_ACC_Acceso", Storage = nameof(_ACC_Accesos), ThisKey = nameof(ID), OtherKey = nameof(ACC_Acceso.IDPersona))]
        public EntitySet<ACC_Acceso> ACC_Accesos { get => _ACC_Accesos; set => _ACC_Accesos.Assign(value); }
    }

    /// <summary>A stored image (photo, plan, icon).</summary>
    [Table(Name = "PAC_Imagen")]
    public partial class PAC_Imagen : EntidadBD
    {

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public byte[] Imagen { get; set; }
    }

    /// <summary>A calendar that access profiles follow.</summary>
    [Table(Name = "PAC_Calendario")]
    public partial class PAC_Calendario : EntidadBD
    {

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
    }
}
