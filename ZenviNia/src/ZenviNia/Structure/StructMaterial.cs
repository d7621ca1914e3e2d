using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
	/// <summary>Predefined Structural Materials</summary>
	public class StructMaterial : StructObj
	{
		/// <summary>Standard material types</summary>
		public enum StandardMaterials { STEEL, CONC_SHORT, CONC_LONG, ALUMINIUM, GLASS, TIMBER, undefined };
		/// <summary>Predefined Material Types</summary>
		public enum MaterialTypes { STEEL, CONCRETE, ALUMINIUM, GLASS, TIMBER, UNDEF, FRP, REBAR };
		/// <summary>Identify whether this material is cataloged or modified</summary>
		public bool IsCatalouge;
		/// <summary>Elastic moduli</summary>
		internal double ElasticModulusValue;
		/// <summary>Poisson's ratio</summary>
		internal double PoissonRatioValue = 0.3;
		/// <summary>Shear modulus</summary>
		internal double ShearModulusValue;
		/// <summary>Density</summary>
		internal double DensityValue;
		/// <summary>Coefficient of linear expansion</summary>
		internal double ThermalExpansionValue;
		/// <summary>Ultimate strength</summary>
		internal double UltimateStrength;
		/// <summary>Hardening rate</summary>
		internal double HardeningModulus;
		/// <summary>Rutter rate</summary>
		internal double BetaFactor;
		/// <summary>Critical damping ratio</summary>
		internal double DampingRatioValue;
		/// <summary>Material description</summary>
		internal string DescriptionText;
		/// <summary>Yield strength</summary>
		internal double YieldStrengthValue;
		/// <summary>Identifies material type</summary>
		internal StructMaterial.MaterialTypes MaterialType = StructMaterial.MaterialTypes.UNDEF;

		/// <summary>Elastic moduli</summary>
		public double ElasticModulus { get { return ElasticModulusValue; } set { ElasticModulusValue = value; } }
		/// <summary>Poisson's ratio</summary>
		public double ν { get { return PoissonRatioValue; } set { PoissonRatioValue = value; } }
		/// <summary>Shear modulus</summary>
		public double ShearModulus { get { return ShearModulusValue; } set { ShearModulusValue = value; } }
		/// <summary>Density</summary>
		public double ρ { get { return DensityValue; } set { DensityValue = value; } }
		/// <summary>Coefficient of linear expansion</summary>
		public double α { get { return ThermalExpansionValue; } set { ThermalExpansionValue = value; } }
		/// <summary>Yield strength</summary>
		public double YieldStrength { get { return YieldStrengthValue; } set { YieldStrengthValue = value; } }
		/// <summary>Critical damping ratio</summary>
		public double DampingRatio { get { return DampingRatioValue; } set { DampingRatioValue = value; } }
		/// <summary>Material description</summary>
		public string Description { get { return DescriptionText; } set { DescriptionText = value; } }

		/// <summary>Constructor</summary>
		public StructMaterial() : base() { }
		/// <summary>Constructor</summary>
		/// <param name="id">Material identifier</param>
		/// <param name="name">Material name</param>
		public StructMaterial(int id, string name) : base(id, name) { }
		/// <summary>Constructor based on predefined standard material types</summary>
		/// <param name="type">Predefined material type</param>
		public StructMaterial(StandardMaterials type) : base() { objectName = type.ToString(); IsCatalouge = true; }
		/// <summary>Constructor</summary>
		/// <param name="id">Material identifier</param>
		/// <param name="Name">Material name</param>
		/// <param name="E">Elastic modulus</param>
		/// <param name="ν">Poisson's ratio</param>
		/// <param name="G">Shear modulus</param>
		/// <param name="ρ">Density</param>
		/// <param name="α">Coefficient of linear expansion</param>
		/// <param name="DampingRatio">Critical dampign ratio</param>
		public StructMaterial(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio) : base(id, Name)
		{
			// Poisson's ratio is stored first because the shear fallback below depends on it.
			ElasticModulusValue = E; PoissonRatioValue = ν;
			// A shear modulus of zero or less means none was given, so an isotropic value is
			// derived. For example, E = 2.05e11 and ν = 0.3 give G = 2.05e11 / 2.6 ≈ 7.8846e10.
			// With ν = -1 the divisor is zero.
			if (G > 0)
				ShearModulusValue = G;
			else
				ShearModulusValue = E / (2.0 * (1 + ν));
			DensityValue = ρ; ThermalExpansionValue = α; DampingRatioValue = DampingRatio;
		}
		/// <summary>Names of the material types, in their order</summary>
		public static string[] getMaterialTypeStrings() { return Enum.GetNames(typeof(MaterialTypes)); }
		/// <summary>Default material object with name of "Default"</summary>
		public static StructMaterial Default() { return new StructMaterialElasticIso(0, EncodedStringTable.GetString(5071), 2.05e11, .3, 78846153846.0000, 7850, .000012, 0, 0, 0, 0, 0); }
		/// <summary>Parse a GSA string to create a material</summary>
		/// <param name="str">GSA syntax string</param>
		/// <returns>Material for use in an analysis model</returns>
		public static StructMaterial Parse(string str) { return parseFields(StructObj.getFields(str)); }
		/// <summary>Parse a GSA string to create a material</summary>
		/// <param name="arrText">Array of strings created after splitting a GSA record on 'white space</param>
		/// <returns>StructMaterial for use in an analysis model</returns>
		public static StructMaterial parseFields(List<string> arrText)
		{
			// Returns null for null input. The first field must exist, or indexing throws.
			if (arrText == null) return null;
			int i = 0;
			// ParseIndexedName sets i, which the concrete and steel parsers receive as their
			// starting position.
			string str = TextParsing.ParseIndexedName(arrText[0], ref i);
			// Concrete and steel records are checked first and parsed by their own classes.
			if (string.Compare(str, EncodedStringTable.GetString(5327), true) == 0)
				return StructMaterialConcrete.Parse2(arrText, i);
			if (string.Compare(str, EncodedStringTable.GetString(5335), true) == 0)
				return StructMaterialSteel.Parse4(arrText, i);
			// Any other record is tried as isotropic first, then as orthotropic. The result is
			// null when neither recognises it.
			StructMaterial mat = StructMaterialElasticIso.ParseElasticIsoFields(arrText);
			if (mat == null)
				mat = StructMaterialElasticOrtho.ParseElasticOrthoFields(arrText);
			return mat;
		}
		/// <summary>Retrieves available predefined material names</summary>
		/// <returns>Available predefined material names</returns>
		internal static string[] GetStandardMaterialNames() { return System.Enum.GetNames(typeof(StandardMaterials)); }
		/// <summary>Create the predefined material based on the name</summary>
		/// <param name="a">Name of the standard material to create</param>
		/// <returns>The generated predefined StructureGym material</returns>
		internal static StructMaterial CreateStandardMaterial(string a)
		{
			// Names are matched ignoring case against each standard material in turn. The first
			// match wins.
			if (string.Compare(EncodedStringTable.GetString(5357), a, true) == 0) return new StructMaterial(StandardMaterials.STEEL);
			if (string.Compare(EncodedStringTable.GetString(5404), a, true) == 0) return new StructMaterial(StandardMaterials.CONC_SHORT);
			if (string.Compare(EncodedStringTable.GetString(5417), a, true) == 0) return new StructMaterial(StandardMaterials.CONC_LONG);
			if (string.Compare(EncodedStringTable.GetString(5415), a, true) == 0) return new StructMaterial(StandardMaterials.ALUMINIUM);
			if (string.Compare(EncodedStringTable.GetString(5437), a, true) == 0) return new StructMaterial(StandardMaterials.GLASS);
			if (string.Compare(EncodedStringTable.GetString(5431), a, true) == 0) return new StructMaterial(StandardMaterials.TIMBER);
			// A purely numeric name becomes an empty material whose identifier is that number,
			// with a fixed prefix added to the name.
			int i = 0;
			if (int.TryParse(a, out i))
				return new StructMaterial(i, EncodedStringTable.GetString(5448) + a);
			// Any other name yields a default, unnamed material rather than null.
			return new StructMaterial();
		}
		/// <summary>Create material name based on name of predefined material</summary>
		/// <param name="a">Name of standard material type to name</param>
		/// <returns>The material name</returns>
		internal static string MapMaterialGrade(string a)
		{
			// Pairs of grade names map to one shared name. Names that are not listed are returned
			// unchanged.
			if (string.Compare(EncodedStringTable.GetString(5498), a, true) == 0) return EncodedStringTable.GetString(5512);
			if (string.Compare(EncodedStringTable.GetString(5515), a, true) == 0) return EncodedStringTable.GetString(5512);
			if (string.Compare(EncodedStringTable.GetString(5506), a, true) == 0) return EncodedStringTable.GetString(5531);
			if (string.Compare(EncodedStringTable.GetString(5510), a, true) == 0) return EncodedStringTable.GetString(5531);
			if (string.Compare(EncodedStringTable.GetString(5524), a, true) == 0) return EncodedStringTable.GetString(5683);
			if (string.Compare(EncodedStringTable.GetString(5541), a, true) == 0) return EncodedStringTable.GetString(5683);
			if (string.Compare(EncodedStringTable.GetString(5711), a, true) == 0) return EncodedStringTable.GetString(5714);
			if (string.Compare(EncodedStringTable.GetString(5725), a, true) == 0) return EncodedStringTable.GetString(5714);
			if (string.Compare(EncodedStringTable.GetString(5753), a, true) == 0) return EncodedStringTable.GetString(6816);
			if (string.Compare(EncodedStringTable.GetString(6726), a, true) == 0) return EncodedStringTable.GetString(6816);
			if (string.Compare(EncodedStringTable.GetString(6842), a, true) == 0) return EncodedStringTable.GetString(6934);
			if (string.Compare(EncodedStringTable.GetString(6855), a, true) == 0) return EncodedStringTable.GetString(6934);
			return a;
		}
		/// <summary>Generates an IFC Material for use with IfcStructuralAnalysisModel</summary>
		/// <param name="m">The database being populated for export</param>
		/// <param name="r">Cache of the IFC materials already generated, keyed by name</param>
		/// <returns>IFC Material</returns>
		internal ZenviNia.Ifc.IfcMaterial GetOrAddIfcMaterial(ZenviNia.Ifc.DatabaseIfc m, StructureModel.MaterialCache r)
		{
			// The cache key is the name after conversion by Translate, not objectName, so different
			// objectNames that convert to the same key share one material.
			string str = analysisModel.ElementLoads.Translate(objectName);
			ZenviNia.Ifc.IfcMaterial mat;
			// Only the first material for a key sets the mechanical values. Later materials with
			// the same key get that first material back, whatever their own values are.
			if (!r.MaterialsByName.TryGetValue(str, out mat))
			{
				mat = new Ifc.IfcMaterial(m, str) { Description = DescriptionText, Category = MaterialType.ToString() };
				// The orthotropic and fabric subclasses have no stiffnesses other than the base
				// values here, so only those base values are exported.
				mat.SetMechanical(0, ElasticModulusValue, ShearModulusValue, PoissonRatioValue, ThermalExpansionValue, DensityValue,new List<int>());
				r.MaterialsByName[str] = mat;
			}
			return mat;
		}
	} //class
	
	/// <summary>Identifies a basic elastic isotropic material in GSA and similar</summary>
	public class StructMaterialElasticIso : StructMaterial
	{
		/// <summary>Constructor</summary>
		public StructMaterialElasticIso() : base() { }
		/// <summary>
		/// Creates an empty material with only an identifier and an empty name.
		/// </summary>
		internal StructMaterialElasticIso(int a) : base(a, "") { }
		/// <summary>Constructor</summary>
		/// <param name="id">GSA identifier</param>
		/// <param name="Name">GSA name</param>
		/// <param name="E">Elastic modulus</param>
		/// <param name="ν">Poisson's ratio</param>
		/// <param name="G">Shear modulus</param>
		/// <param name="ρ">Density</param>
		/// <param name="α">Coefficient of linear expansion</param>
		/// <param name="DampingRatio">Critical damping ratio</param>
		public StructMaterialElasticIso(int id, string Name, double E, double ν, double G, double ρ, double α, double DampingRatio) : base(id, Name, E, ν, G, ρ, α, DampingRatio) { }
		/// <summary>Constructor</summary>
		/// <param name="id">GSA identifier</param>
		/// <param name="name">GSA name</param>
		/// <param name="type">GSA type</param>
		/// <param name="E">Elastic modulus</param>
		/// <param name="ν">Poisson's ratio</param>
		/// <param name="ρ">Density</param>
		/// <param name="α">Coefficient of linear expansion</param>
		/// <param name="G">Shear modulus</param>
		/// <param name="DampingRatio">Critical dampign ratio</param>
		public StructMaterialElasticIso(int id, string name, StructMaterial.MaterialTypes type, double E, double ν, double ρ, double α, double G, double DampingRatio) : this(id, name, E, ν, G, ρ, α, DampingRatio) { MaterialType = type; }
		/// <summary>Constructor</summary> 
		/// <param name="id">GSA identifier</param>
		/// <param name="Name">GSA name</param>
		/// <param name="E">Elastic modulus</param>
		/// <param name="ν">Poisson's ratio</param>
		/// <param name="G">Shear modulus</param>
		/// <param name="ρ">Density</param>
		/// <param name="α">Coefficient of linear expansion</param>
		/// <param name="Yield">Yield stress</param>
		/// <param name="Ultimate">Ultimate stress</param>
		/// <param name="Eh">Hardening modulus</param>
		/// <param name="β">Rutter rate</param>
		/// <param name="Damp">Critical damping ratio</param>
		public StructMaterialElasticIso(int id, string Name, double E, double ν, double G, double ρ, double α, double Yield, double Ultimate, double Eh, double β, double Damp) : this(id, Name, E, ν, G, ρ, α, Damp) { YieldStrengthValue = Yield; UltimateStrength = Ultimate; HardeningModulus = Eh; BetaFactor = β; }
		internal static new StructMaterialElasticIso Parse(string str) { return ParseElasticIsoFields(StructObj.getFields(str)); }
		/// <summary>Parse a GSA string to create a material</summary>
		/// <param name="a">An array of GSA fields</param>
		/// <returns>A StructureGym elastic isotropic material</returns>
		internal static StructMaterialElasticIso ParseElasticIsoFields(List<string> a)
		{
			if (a == null) return null;
			// In the long form, a[2] is the description and a[3] the name. Fields a[4] to a[13]
			// are read in constructor order, so at least 14 fields are needed.
			if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(5125), true) == 0)
				return new StructMaterialElasticIso(int.Parse(a[1]), a[3], double.Parse(a[4], ggBasic.ni), double.Parse(a[5], ggBasic.ni), double.Parse(a[6], ggBasic.ni), double.Parse(a[7], ggBasic.ni), double.Parse(a[8], ggBasic.ni), double.Parse(a[9], ggBasic.ni), double.Parse(a[10], ggBasic.ni), double.Parse(a[11], ggBasic.ni), double.Parse(a[12], ggBasic.ni), double.Parse(a[13], ggBasic.ni)) { DescriptionText = a[2] };
			if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(5169), true) == 0)
			{
				// In this form, a[2] is compared with a fixed value and also kept as the
				// description. The type is left as UNDEF.
				if (string.Compare(a[2], EncodedStringTable.GetString(5215), true) == 0)
					return new StructMaterialElasticIso(int.Parse(a[1]), a[3], MaterialTypes.UNDEF, double.Parse(a[7], ggBasic.ni), double.Parse(a[8], ggBasic.ni), double.Parse(a[9], ggBasic.ni), double.Parse(a[10], ggBasic.ni), double.Parse(a[11], ggBasic.ni), double.Parse(a[12], ggBasic.ni)) { objectColor = GwaColorParser.Parse(a[4]), DescriptionText = a[2] };
			}
			// The typed form needs at least three fields before a[5] is read.
			if (a.Count > 2)
			{
				if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(6100), true) == 0)
				{
					// The first three characters of a[5] are dropped before the rest is parsed as
					// a MaterialTypes name. If a[5] is shorter than three characters, Substring
					// throws.
					MaterialTypes type = (MaterialTypes)System.Enum.Parse(typeof(MaterialTypes), a[5].Substring(3));
					return new StructMaterialElasticIso(int.Parse(a[1]), a[3], type, double.Parse(a[7], ggBasic.ni), double.Parse(a[8], ggBasic.ni), double.Parse(a[9], ggBasic.ni), double.Parse(a[10], ggBasic.ni), double.Parse(a[11], ggBasic.ni), double.Parse(a[12], ggBasic.ni)) { objectColor = GwaColorParser.Parse(a[4]), DescriptionText = a[2] };
				}
			}
			return null;
		}
		/// <summary>Extract the data associated with this object in a GSA file</summary>
		/// <param name="version">The version of GSA syntax to use in extracting data</param>
		/// <returns>GSA syntax</returns>
		public override string ToString(GSAVersion version) { return ToString(version, false); }
		/// <summary>Extract the data associated with this object in a GSA file</summary>
		/// <param name="version">The version of GSA syntax to use in extracting data</param>
		/// <param name="nested">Identify whether the short form of the record is written</param>
		/// <returns>GSA syntax</returns>
		public string ToString(GSAVersion version, bool nested)
		{
			// Despite its name, v3 is true only for versions below 3.
			bool v3 = (int)version < 3;
			string ns = "";
			// Old syntax writes the long form with the strength parameters, and shear comes before
			// density.
			if (v3)
				ns = EncodedStringTable.GetString(7096) + objectId.ToString() + EncodedStringTable.GetString(7106) + objectName + EncodedStringTable.GetString(7106) + DescriptionText + EncodedStringTable.GetString(7106) + ElasticModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + PoissonRatioValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + ShearModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + DensityValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + ThermalExpansionValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + YieldStrengthValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + UltimateStrength.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + HardeningModulus.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + BetaFactor.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + DampingRatioValue.ToString(ggBasic.ni);
			else
			{
				// The nested short form writes only the name, without the identifier or colour.
				if (nested)
					ns = EncodedStringTable.GetString(7128) + objectName + EncodedStringTable.GetString(7148);
				else
					ns = EncodedStringTable.GetString(7128) + objectId.ToString() + EncodedStringTable.GetString(7164) + objectName + EncodedStringTable.GetString(7106) + ggBasic.colorString(objectColor);
				// New syntax writes E, ν, ρ, α, G, damping, the same order the parser reads a[7]
				// to a[12].
				ns += EncodedStringTable.GetString(30225) + ElasticModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + PoissonRatioValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + DensityValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + ThermalExpansionValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + ShearModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(7106) + DampingRatioValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(30443);
			}
			return ns;
		}
	} //class
	/// <summary>Elastic orthotropic materials</summary>
	public class StructMaterialElasticOrtho : StructMaterial
	{
		/// <summary>
		/// This holds the type for writing. It is separate from the inherited MaterialType, which
		/// this class never sets.
		/// </summary>
		private MaterialTypes orthoMaterialType = MaterialTypes.UNDEF;
		/// <summary>
		/// The x-direction values are kept in the inherited isotropic fields, and only the y and z
		/// components are kept here.
		/// </summary>
		internal double ElasticModulusY, ElasticModulusZ, PoissonYZ, PoissonZX, ThermalExpansionY, ThermalExpansionZ, ShearModulusYZ, ShearModulusZX;
		/// <summary>Constructor</summary>
		public StructMaterialElasticOrtho() : base() { }
		internal StructMaterialElasticOrtho(int id) : base(id, "") { }
		/// <summary>Constructor</summary>
		/// <param name="id">GSA identifier</param>
		/// <param name="Name">GSA name</param>
		/// <param name="type">GSA type</param>
		/// <param name="Ex">Elastic modulus x component</param>
		/// <param name="Ey">Elastic modulus y component</param>
		/// <param name="Ez">Elastic modulus z component</param>
		/// <param name="νxy">Poisson's ratio ortho x-y</param>
		/// <param name="νyz">Poisson's ratio ortho y-z</param>
		/// <param name="νzx">Poisson's ratio ortho z-x</param>
		/// <param name="ρ">Density</param>
		/// <param name="αx">Coefficient of linear expansion x component</param>
		/// <param name="αy">Coefficient of linear expansion y component</param>
		/// <param name="αz">Coefficient of linear expansion z component</param>
		/// <param name="Gxy">Shear modulus ortho x-y</param>
		/// <param name="Gyz">Shear modulus ortho y-z</param>
		/// <param name="Gzx">Shear modulus ortho z-x</param>
		/// <param name="Damp">Critical damping ratio</param>
		public StructMaterialElasticOrtho(int id, string Name, StructMaterial.MaterialTypes type, double Ex, double Ey, double Ez, double νxy, double νyz, double νzx, double ρ, double αx, double αy, double αz, double Gxy, double Gyz, double Gzx, double Damp) : base(id, Name, Ex, νxy, Gxy, ρ, αx, Damp)
		{
			orthoMaterialType = type;
			ElasticModulusY = Ey; ElasticModulusZ = Ez; PoissonYZ = νyz; PoissonZX = νzx; ThermalExpansionY = αy; ThermalExpansionZ = αz; ShearModulusYZ = Gyz; ShearModulusZX = Gzx;
		}
		internal static new StructMaterialElasticOrtho Parse(string str) { return ParseElasticOrthoFields(StructObj.getFields(str)); }
		/// <summary>Parse a GSA string to create a material</summary>
		/// <param name="a">An array of GSA fields</param>
		/// <returns>A StructureGym elastic orthotropic material</returns>
		internal static StructMaterialElasticOrtho ParseElasticOrthoFields(List<string> a)
		{
			if (a == null) return null;
			// The keyword and the a[2] value must both match. The length check must run before
			// a[2] is read.
			if (string.Compare(TextParsing.TruncateAtMarker(a[0]), EncodedStringTable.GetString(30978), true) == 0 && a.Count > 2
				 && string.Compare(a[2], EncodedStringTable.GetString(32079), true) == 0)
			{
				// As in the isotropic parser, the first three characters of a[5] are dropped
				// before it is parsed as a type.
				MaterialTypes type = (MaterialTypes)System.Enum.Parse(typeof(MaterialTypes), a[5].Substring(3));
				// Fields a[7] to a[20] follow constructor order: the three moduli, the three
				// Poisson's ratios, density, the three expansions, the three shear moduli, then
				// damping.
				return new StructMaterialElasticOrtho(int.Parse(a[1]), a[3], type, double.Parse(a[7], ggBasic.ni), double.Parse(a[8], ggBasic.ni), double.Parse(a[9], ggBasic.ni), double.Parse(a[10], ggBasic.ni), double.Parse(a[11], ggBasic.ni), double.Parse(a[12], ggBasic.ni), double.Parse(a[13], ggBasic.ni), double.Parse(a[14], ggBasic.ni), double.Parse(a[15], ggBasic.ni), double.Parse(a[16], ggBasic.ni), double.Parse(a[17], ggBasic.ni), double.Parse(a[18], ggBasic.ni), double.Parse(a[19], ggBasic.ni), double.Parse(a[20], ggBasic.ni)) { objectColor = GwaColorParser.Parse(a[4]), DescriptionText = a[2] };
			}
			return null;
		}
		/// <summary>Extract the data associated with this object in a GSA file</summary>
		/// <param name="version">The version of GSA syntax to use in extracting data</param>
		/// <returns>GSA syntax</returns>
		public override string ToString(GSAVersion version)
		{
			// Here v3 includes version 3, which is different from the isotropic writer.
			bool v3 = (int)version <= 3;
			string ns = "";
			if (v3)
				ns += EncodedStringTable.GetString(32258);
			else
				ns += EncodedStringTable.GetString(32112);
			if (extraText != "" || analysisModel.IncludeHidden)
			{
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(32287), EncodedStringTable.GetString(32272));
				ns += EncodedStringTable.GetString(32290) + extraText;
			}
			string str = LoadNameFromDocument();
			// The material type is written only in the older syntax. The values follow the same
			// 14-field order the parser reads.
			ns += EncodedStringTable.GetString(32315) + objectId.ToString() + EncodedStringTable.GetString(32313) + objectName + EncodedStringTable.GetString(32315) + str + (v3 ? EncodedStringTable.GetString(32352) + orthoMaterialType.ToString() + EncodedStringTable.GetString(32365) : EncodedStringTable.GetString(32365)) + ElasticModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ElasticModulusY.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ElasticModulusZ.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + PoissonRatioValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + PoissonYZ.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + PoissonZX.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + DensityValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ThermalExpansionValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ThermalExpansionY.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ThermalExpansionZ.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ShearModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ShearModulusYZ.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + ShearModulusZX.ToString(ggBasic.ni) + EncodedStringTable.GetString(32315) + DampingRatioValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(32377);
			return ns;
		}
	} //class
	/// <summary>Orthotropic Fabric material API-GSA only</summary>
	public class StructMaterialFabric : StructMaterial
	{
		/// <summary>
		/// The fabric keeps its own two stiffnesses. The inherited elastic modulus is never set, so
		/// GetOrAddIfcMaterial exports it as zero.
		/// </summary>
		internal double ElasticModulusX, ElasticModulusFabricY;
		private bool allowCompression;
		/// <summary>Constructor</summary>
		public StructMaterialFabric() : base() { }
		/// <summary>Constructor</summary>
		/// <param name="id">GSA identifier</param>
		/// <param name="Name">GSA name</param>
		/// <param name="Ex">Stiffness correspsonding to global X direction</param>
		/// <param name="Ey">Stiffness for the orthotropic parameter 2</param>
		/// <param name="ν">Poisson’s ratio</param>
		/// <param name="G">Shear modulus</param>
		/// <param name="compression">Whether compression is allowed</param>
		public StructMaterialFabric(int id, string Name, double Ex, double Ey, double ν, double G, bool compression)
		{
			// This does not derive shear from the stiffness, so a zero G stays zero. Density,
			// expansion and damping stay at their defaults.
			objectId = id; objectName = Name; ElasticModulusX = Ex; ElasticModulusFabricY = Ey; PoissonRatioValue = ν; ShearModulusValue = G; allowCompression = compression;
		}
		/// <summary>Extract the data associated with this object in a GSA file</summary>
		/// <param name="version">The version of GSA syntax to use in extracting data</param>
		/// <returns>GSA syntax</returns>
		public override string ToString(GSAVersion version)
		{
			string ns = "";
			// Versions below 3 take a different record keyword.
			if ((int)version < 3)
				ns += EncodedStringTable.GetString(5520);
			else
				ns += EncodedStringTable.GetString(5544);
			if (extraText != "" || analysisModel.IncludeHidden)
			{
				// When IncludeHidden is set, one token in the stored extraText is replaced in place before
				// it is written.
				if (analysisModel.IncludeHidden)
					extraText = TextParsing.ReplaceMatchingToken(extraText, EncodedStringTable.GetString(5688), EncodedStringTable.GetString(5723));
				ns += EncodedStringTable.GetString(5721) + extraText;
			}
			string str = LoadNameFromDocument();
			// The compression flag is written as one of two fixed tokens.
			return ns + EncodedStringTable.GetString(5727) + objectId.ToString() + EncodedStringTable.GetString(5736) + objectName + EncodedStringTable.GetString(5727) + str + EncodedStringTable.GetString(6722) + ElasticModulusX.ToString(ggBasic.ni) + EncodedStringTable.GetString(5727) + ElasticModulusFabricY.ToString(ggBasic.ni) + EncodedStringTable.GetString(5727) + PoissonRatioValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(5727) + ShearModulusValue.ToString(ggBasic.ni) + EncodedStringTable.GetString(6747) + (allowCompression ? EncodedStringTable.GetString(6757) : EncodedStringTable.GetString(6740)) + EncodedStringTable.GetString(6796);
		}
	} //class
}
