// Stand-in for the product's data model (BD): workers, program modules and users.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A worker of the site, with the program user he signs in as.</summary>
    [Table(Name = "TRA_Trabajador")]
    public partial class TRA_Trabajador : EntidadBD
    {
        private int _IDPersona;
        private EntityRef<PAC_Persona> _PAC_Persona;

        [Column(IsPrimaryKey = true)] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDUsuario { get; set; }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_TRA_Trabajador", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }
    }

    /// <summary>A module of the program and its settings (XML).</summary>
    [Table(Name = "PGT_Modulo")]
    public partial class PGT_Modulo : EntidadBD
    {

        [Column(IsPrimaryKey = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string Configuracion { get; set; }
    }

    /// <summary>A user of the program or of the web.</summary>
    [Table(Name = "PGT_Usuario")]
    public partial class PGT_Usuario : EntidadBD
    {

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string Password { get; set; }
    }
}
