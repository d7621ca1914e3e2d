using System;
using ZenviNia.Ifc;
using Rhino.Display;

namespace ZenviNia.Structure.Props
{
  /// <summary>
  /// Base class for member properties
  /// </summary>
  /// <search>
  /// Structure, Structure, Member, Properties
  /// </search> 
  public abstract class StructProp : StructObj
  {
    /// <summary>
    /// Set only when the material is a grade material; then it indexes the steel or concrete tables
    /// by MaterialType.
    /// </summary>
    internal int MaterialId;
    public abstract string ListToken();
    /// <summary>
    /// Material index
    /// </summary>
    public int mMatIndex;

    private string mDesc = "";
    private StructMaterial.MaterialTypes mMatType = StructMaterial.MaterialTypes.UNDEF;
    protected int mIndCLLayer = -1;
    protected int mInd3DLayer = -1;
    protected string mStrMaterialAnalysis = EncodedStringTable.GetString(28940);
    protected string mStrMaterialReference = EncodedStringTable.GetString(28940);

    /// <summary>
    /// Copies identity and material links only; description, layers and material strings keep their
    /// field defaults.
    /// </summary>
    protected StructProp(StructProp p) 
    {
      objectId = p.ID;
      objectName = p.Name;
      Guid = p.Guid;
      MaterialType = p.MaterialType;
      MaterialId = p.MaterialId;
      mMatIndex = p.mMatIndex;
    }
    protected StructProp()
    {
      mDesc = "";
      mMatType = StructMaterial.MaterialTypes.UNDEF;

      mIndCLLayer = -1;
      mInd3DLayer = -1; 

      mStrMaterialAnalysis = "";
      mStrMaterialReference = ""; 
    }
    protected StructProp(int id)
      : base(id, "")
    {
      mDesc = "";
      mMatType = StructMaterial.MaterialTypes.UNDEF;

      mIndCLLayer = -1;
      mInd3DLayer = -1;

      mStrMaterialAnalysis = "";
      mStrMaterialReference = "";
    }
    protected StructProp(int id, string name)
      : base(id, name)
    {
      mDesc = "";
      mMatType = StructMaterial.MaterialTypes.UNDEF;
      
      mIndCLLayer = -1;
      mInd3DLayer = -1;

      mStrMaterialAnalysis = "";
      mStrMaterialReference = "";
    }
    /// <summary>
    /// A grade material sets MaterialType and MaterialId and leaves mMatIndex at 0; any other
    /// material sets only mMatIndex. The analysis string is the catalogue name or else mMatIndex as
    /// text, which is "0" for a non-catalogue grade material.
    /// </summary>
    protected StructProp(int ID, string name, StructMaterial sm) : base(ID, name)
    {
      mDesc = "";
      mMatType = StructMaterial.MaterialTypes.UNDEF;
      
      mIndCLLayer = -1;
      mInd3DLayer = -1;
      
      mStrMaterialAnalysis = "";
      mStrMaterialReference = "";
      if (sm != null)
      {
        StructMaterialGradeBase smsg = sm as StructMaterialGradeBase;
        if (smsg == null)
          mMatIndex = sm.objectId;
        else
        {
          mMatType = smsg.MaterialType;
          MaterialId = sm.objectId;
        }
        mStrMaterialAnalysis = sm.IsCatalouge ? sm.objectName : mMatIndex.ToString();
      }
    }
    /// <summary>
    /// A string containing a GSA list tag description
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return ToString(GSAVersion.v10);
    }
    /// <summary>
    /// A string containing a GSA list tag description
    /// </summary>
    /// <returns></returns>
    public override string ToString(GSAVersion version) 
    {
      return "";
    }
    /// <summary>
    /// Description
    /// </summary>
    public string Description { get { return mDesc; } set { mDesc = value; } }
    /// <summary>
    /// Type of material
    /// </summary>
    public StructMaterial.MaterialTypes MaterialType { get { return mMatType; } set { mMatType = value; } }
    /// <summary>
    /// Material for analysis. When a catalogue value this is a reference to member in the material library otherwise it is cosidered an ID
    /// </summary>
    public string Material 
    {
      get { return getMaterial(); } 
      set
      {mStrMaterialAnalysis = value;}
    }
    protected string getMaterial()
    {
      return StructMaterial.MapMaterialGrade(mStrMaterialAnalysis);
    }
    /// <summary>
    /// Pads the id with zeros to prefixLength + 1 digits. Example: prefixLength 3 and id 42 give
    /// "0042;name". An id of 0 is padded like a single digit id.
    /// </summary>
    protected virtual string genName(int prefixLength)
    {
      string str = "";
      while (str.Length < prefixLength - Math.Floor(objectId == 0 ? 0 : Math.Log10(objectId)))
        str += "0";
      return str + objectId + ";" + objectName;
    }

    /// <summary>
    /// Order of lookup: grade material by MaterialId, then the analysis string when nothing was
    /// found, then the model material at mMatIndex, which overrides any earlier result when it
    /// exists.
    /// </summary>
    internal Ifc.IfcMaterial GetIfcMaterial(DatabaseIfc db, StructureAnalysisModel db2, StructureModel.MaterialCache sm)
    {
      Ifc.IfcMaterial mat = null;

      int ind = MaterialId;
      // Ids of 0 or less mean no grade material.
      if (ind > 0)
      {
        if (MaterialType == StructMaterial.MaterialTypes.STEEL)
        {
          StructMaterialSteel sms = analysisModel.Analysis.SteelMaterials[ind];
          if (sms != null)
            mat = sms.GetOrAddIfcMaterial(db, sm);
        }
        else if (MaterialType == StructMaterial.MaterialTypes.CONCRETE)
        {
          StructMaterialConcrete smc = analysisModel.Analysis.ConcreteMaterials[ind];
          if (smc != null)
            mat = smc.GetOrAddIfcMaterial(db, sm);
        }
      }
      if (mat == null && !string.IsNullOrEmpty(mStrMaterialAnalysis))
        mat = db2.GetIfcMaterial(mStrMaterialAnalysis, db, sm);
      if (mMatIndex > 0)
      {
        StructMaterial sma = db2.Analysis.Materials[mMatIndex];
        if (sma != null)
          mat = sma.GetOrAddIfcMaterial(db, sm);
      }
      return mat;
    }
  }
}
