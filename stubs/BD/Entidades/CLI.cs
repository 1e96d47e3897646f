// Stand-in for the product's data model (BD): clients and contacts.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A client: the person record of a client company.</summary>
    [Table(Name = "CLI_Cliente")]
    public partial class CLI_Cliente : EntidadBD
    {
        private int _IDPersona;
        private EntityRef<PAC_Persona> _PAC_Persona;

        [Column(IsPrimaryKey = true)] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_CLI_Cliente", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }
    }

    /// <summary>A contact person (of a client, or a visit contact), with an optional web user.</summary>
    [Table(Name = "CLI_Contacto")]
    public partial class CLI_Contacto : EntidadBD
    {
        private int _IDPersona;
        private int? _IDUsuario;
        private EntityRef<PAC_Persona> _PAC_Persona;
        private EntityRef<PGT_Usuario> _PGT_Usuario;

        [Column(IsPrimaryKey = true)] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public int? IDCliente { get; set; }
        [Column] public int? IDUsuario { get => _IDUsuario; set => CambiarClave(ref _IDUsuario, value, ref _PGT_Usuario); }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_CLI_Contacto", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }

        [Browsable(false)]
        [Association(Name = "PGT_Usuario_CLI_Contacto", Storage = nameof(_PGT_Usuario), ThisKey = nameof(IDUsuario), OtherKey = "ID", IsForeignKey = true)]
        public PGT_Usuario PGT_Usuario { get => Leer(ref _PGT_Usuario); set => Asignar(ref _PGT_Usuario, value); }
    }
}
