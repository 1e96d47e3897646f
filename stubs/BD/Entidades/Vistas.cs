// Stand-in for the product's data model (BD): read-only views.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>View: name, document and company of each contractor entity.</summary>
    [Table(Name = "VCTT_DatosEntidad")]
    public partial class VCTT_DatosEntidad : EntidadBD
    {

        [Column] public int ID { get; set; }
        [Column] public int Tipo { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public string Documento { get; set; }
        [Column] public int? IDEmpresa { get; set; }
    }

    /// <summary>View: the works a contractor entity may work on today.</summary>
    [Table(Name = "VCTT_EntidadActivaObra")]
    public partial class VCTT_EntidadActivaObra : EntidadBD
    {

        [Column] public int ID { get; set; }
        [Column] public int IDObra { get; set; }
        [Column] public string NombreObra { get; set; }
    }

    /// <summary>View: the code of each resource that has one.</summary>
    [Table(Name = "VREC_CodigoRecurso")]
    public partial class VREC_CodigoRecurso : EntidadBD
    {

        [Column] public int IDRecurso { get; set; }
        [Column] public int IDTipoRecurso { get; set; }
        [Column] public string Codigo { get; set; }
    }

    /// <summary>View: cards (type -2) held by a person.</summary>
    [Table(Name = "VREC_Persona_Tarjeta")]
    public partial class VREC_Persona_Tarjeta : EntidadBD
    {

        [Column] public int IDRecurso { get; set; }
        [Column] public int? IDPersona { get; set; }
        [Column] public string Codigo { get; set; }
    }

    /// <summary>View: TAGs (type -31) and the person they identify (holder, or driver of the vehicle holding it).</summary>
    [Table(Name = "VREC_Persona_TAGVehiculo")]
    public partial class VREC_Persona_TAGVehiculo : EntidadBD
    {

        [Column] public int IDRecurso { get; set; }
        [Column] public int? IDPersona { get; set; }
        [Column] public int? IDVehiculo { get; set; }
        [Column] public string Codigo { get; set; }
    }
}
