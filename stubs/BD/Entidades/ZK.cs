// Stand-in for the product's data model (BD): face-recognition terminals.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A person enrolled on the face-recognition terminals.</summary>
    [Table(Name = "ZK_ProfaceX_Persona")]
    public partial class ZK_ProfaceX_Persona : EntidadBD
    {
        private int _IDPersona;
        private EntityRef<PAC_Persona> _PAC_Persona;

        [Column(IsPrimaryKey = true)] public int IDPersona { get => _IDPersona; set => CambiarClave(ref _IDPersona, value, ref _PAC_Persona); }
        [Column] public bool EsAdministrador { get; set; }
        [Column] public bool UsaCara { get; set; }
        [Column] public bool UsaPalma { get; set; }
        [Column] public bool UsaPassword { get; set; }

        [Browsable(false)]
        [Association(Name = "PAC_Persona_ZK_ProfaceX_Persona", Storage = nameof(_PAC_Persona), ThisKey = nameof(IDPersona), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Persona PAC_Persona { get => Leer(ref _PAC_Persona); set => Asignar(ref _PAC_Persona, value); }
    }
}
