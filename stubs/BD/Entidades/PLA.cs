// Stand-in for the product's data model (BD): zones of the site.
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace BD
{
    /// <summary>A zone of the site, in a tree (zone -2 is the outside).</summary>
    [Table(Name = "PLA_Zona")]
    public partial class PLA_Zona : EntidadBD
    {
        private int? _IDPadre;
        private int _IDTipoZona;
        private int? _IDImagen;
        private EntityRef<PLA_Zona> _IDPadrePLA_Zona;
        private EntityRef<PLA_TipoZona> _PLA_TipoZona;
        private EntityRef<PAC_Imagen> _PAC_Imagen;
        private EntityRef<PLA_Plaza> _PLA_Plaza;
        private readonly EntitySet<PLA_Zona> _PLA_Zona_PLA_Zonas;
        private readonly EntitySet<REC_Recurso> _REC_Recursos;

        public PLA_Zona()
        {
            _PLA_Zona_PLA_Zonas = Conjunto<PLA_Zona>(nameof(PLA_Zona_PLA_Zonas));
            _REC_Recursos = Conjunto<REC_Recurso>(nameof(REC_Recursos));
        }

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public int? IDPadre { get => _IDPadre; set => CambiarClave(ref _IDPadre, value, ref _IDPadrePLA_Zona); }
        [Column] public string Nombre { get; set; }
        [Column] public string Descripcion { get; set; }
        [Column] public int Posicion { get; set; }
        [Column] public bool EsPlano { get; set; }
        [Column] public int IDTipoZona { get => _IDTipoZona; set => CambiarClave(ref _IDTipoZona, value, ref _PLA_TipoZona); }
        [Column] public int? IDImagen { get => _IDImagen; set => CambiarClave(ref _IDImagen, value, ref _PAC_Imagen); }

        [Browsable(false)]
        [Association(Name = "PLA_Zona_PLA_Zona", Storage = nameof(_IDPadrePLA_Zona), ThisKey = nameof(IDPadre), OtherKey = "ID", IsForeignKey = true)]
        public PLA_Zona IDPadrePLA_Zona { get => Leer(ref _IDPadrePLA_Zona); set => Asignar(ref _IDPadrePLA_Zona, value); }

        [Browsable(false)]
        [Association(Name = "PLA_TipoZona_PLA_Zona", Storage = nameof(_PLA_TipoZona), ThisKey = nameof(IDTipoZona), OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoZona PLA_TipoZona { get => Leer(ref _PLA_TipoZona); set => Asignar(ref _PLA_TipoZona, value); }

        [Browsable(false)]
        [Association(Name = "PAC_Imagen_PLA_Zona", Storage = nameof(_PAC_Imagen), ThisKey = nameof(IDImagen), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Imagen PAC_Imagen { get => Leer(ref _PAC_Imagen); set => Asignar(ref _PAC_Imagen, value); }

        [Browsable(false)]
        [Association(Name = "PLA_Zona_PLA_Plaza", Storage = nameof(_PLA_Plaza), ThisKey = nameof(ID), OtherKey = nameof(PLA_Plaza.IDZona))]
        public PLA_Plaza PLA_Plaza { get => Leer(ref _PLA_Plaza); set => Asignar(ref _PLA_Plaza, value); }

        [Browsable(false)]
        [Association(Name = "PLA_Zona_PLA_Zona", Storage = nameof(_PLA_Zona_PLA_Zonas), ThisKey = nameof(ID), OtherKey = nameof(PLA_Zona.IDPadre))]
        public EntitySet<PLA_Zona> PLA_Zona_PLA_Zonas { get => _PLA_Zona_PLA_Zonas; set => _PLA_Zona_PLA_Zonas.Assign(value); }

        [Browsable(false)]
        [Association(Name = "PLA_Zona_REC_Recurso", Storage = nameof(_REC_Recursos), ThisKey = nameof(ID), OtherKey = nameof(REC_Recurso.IDZona))]
        public EntitySet<REC_Recurso> REC_Recursos { get => _REC_Recursos; set => _REC_Recursos.Assign(value); }
    }

    /// <summary>A kind of zone, with its icon.</summary>
    [Table(Name = "PLA_TipoZona")]
    public partial class PLA_TipoZona : EntidadBD
    {
        private int? _IDImagen;
        private int? _IDTipoPlaza;
        private EntityRef<PAC_Imagen> _PAC_Imagen;
        private EntityRef<PLA_TipoPlaza> _PLA_TipoPlaza;

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
        [Column] public int? IDImagen { get => _IDImagen; set => CambiarClave(ref _IDImagen, value, ref _PAC_Imagen); }
        [Column] public int? IDTipoPlaza { get => _IDTipoPlaza; set => CambiarClave(ref _IDTipoPlaza, value, ref _PLA_TipoPlaza); }

        [Browsable(false)]
        [Association(Name = "PAC_Imagen_PLA_TipoZona", Storage = nameof(_PAC_Imagen), ThisKey = nameof(IDImagen), OtherKey = "ID", IsForeignKey = true)]
        public PAC_Imagen PAC_Imagen { get => Leer(ref _PAC_Imagen); set => Asignar(ref _PAC_Imagen, value); }

        [Browsable(false)]
        [Association(Name = "PLA_TipoPlaza_PLA_TipoZona", Storage = nameof(_PLA_TipoPlaza), ThisKey = nameof(IDTipoPlaza), OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoPlaza PLA_TipoPlaza { get => Leer(ref _PLA_TipoPlaza); set => Asignar(ref _PLA_TipoPlaza, value); }
    }

    /// <summary>A parking place: a zone of a parking kind.</summary>
    [Table(Name = "PLA_Plaza")]
    public partial class PLA_Plaza : EntidadBD
    {
        private int _IDZona;
        private int? _IDTipoPlaza;
        private EntityRef<PLA_Zona> _PLA_Zona;
        private EntityRef<PLA_TipoPlaza> _PLA_TipoPlaza;

        [Column(IsPrimaryKey = true)] public int IDZona { get => _IDZona; set => CambiarClave(ref _IDZona, value, ref _PLA_Zona); }
        [Column] public string Nombre { get; set; }
        [Column] public string Descripcion { get; set; }
        [Column] public int? IDTipoPlaza { get => _IDTipoPlaza; set => CambiarClave(ref _IDTipoPlaza, value, ref _PLA_TipoPlaza); }

        [Browsable(false)]
        [Association(Name = "PLA_Zona_PLA_Plaza", Storage = nameof(_PLA_Zona), ThisKey = nameof(IDZona), OtherKey = "ID", IsForeignKey = true)]
        public PLA_Zona PLA_Zona { get => Leer(ref _PLA_Zona); set => Asignar(ref _PLA_Zona, value); }

        [Browsable(false)]
        [Association(Name = "PLA_TipoPlaza_PLA_Plaza", Storage = nameof(_PLA_TipoPlaza), ThisKey = nameof(IDTipoPlaza), OtherKey = "ID", IsForeignKey = true)]
        public PLA_TipoPlaza PLA_TipoPlaza { get => Leer(ref _PLA_TipoPlaza); set => Asignar(ref _PLA_TipoPlaza, value); }
    }

    /// <summary>A kind of parking place.</summary>
    [Table(Name = "PLA_TipoPlaza")]
    public partial class PLA_TipoPlaza : EntidadBD
    {

        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int ID { get; set; }
        [Column] public string Nombre { get; set; }
    }
}
