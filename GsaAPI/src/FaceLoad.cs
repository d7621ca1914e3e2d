/*
 * Exposes a native face load through managed properties, each of which casts the wrapped pointer
 * to the native load or face-load base it needs and calls a Module1 accessor. GC.KeepAlive after
 * each call stops the wrapper, and so its native object, from being finalized mid-call. The public
 * constructor fixes the load type and entity type and clears the entity list, so a new load starts
 * as a constant load on elements.
 */
using System;
using ATL;
using Pellenex.Data;
using Pellenex.Data.Design;

namespace GsaAPI
{
  public partial class FaceLoad : FaceLoadBase
  {
    public FaceLoad() : base()
    {
      this.Type = FaceLoadType.CONSTANT;
      this.EntityType = EntityType.Element;
      this.EntityList = "";
    }
    internal unsafe FaceLoad(Pellenex.Data.CFaceLoad* faceLoad, object owner)
      : base(faceLoad, owner)
      {
        
      }

    public unsafe EntityType EntityType
    {
      get
      {
        // Reads attribute 15 of slot 0 on the load's entity set and maps that selection type to an
        // EntityType; the private setter is used here only by the constructor to choose Element.
        EntityType entityType = Module1.ConvertSelTypeToEntityType((Pellenex.SelType)(int)Module1.GetEntityAttribute((Pellenex.BaseEntity*)Module1.GetLoadEntities((CLoadBase*)Wrapped()), 0, 15u));
        GC.KeepAlive((object)this);
        return entityType;
      }
      private set
      {
        Module1.SetEntityAttribute((Pellenex.BaseEntity*)Module1.GetLoadEntities((CLoadBase*)Wrapped()), 0, 15u, (uint)Module1.ConvertEntityTypeToSelType(value));
        GC.KeepAlive((object)this);
      }
    }

    public unsafe int Case
    {
      get
      {
        int freeEntsCase = Module1.GetLoadCase((CLoadBase*)Wrapped());
        GC.KeepAlive((object)this);
        return freeEntsCase;
      }
      set
      {
        Module1.SetLoadCase((CLoadBase*)Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe FaceLoadType Type
    {
      get
      {
        // Casts the native face-load enumeration straight to FaceLoadType, so both enumerations
        // must keep matching numeric values; the setter casts back the same way.
        FaceLoadType faceLoadType = (FaceLoadType)Module1.GetFaceLoadType((CFaceLoadBase*)Wrapped());
        GC.KeepAlive((object)this);
        return faceLoadType;
      }
      private set
      {
        Module1.SetFaceLoadType((CFaceLoadBase*)Wrapped(), (CFaceLoadBase.Load2D)(int)value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe int AxisProperty
    {
      get
      {
        int axisProp = Module1.GetFaceLoadAxis((CFaceLoadBase*)Wrapped());
        GC.KeepAlive((object)this);
        return axisProp;
      }
      set
      {
        Module1.SetFaceLoadAxis((CFaceLoadBase*)Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe bool IsProjected
    {
      get
      {
        bool isProjection = Module1.GetFaceLoadProjected((CFaceLoadBase*)Wrapped());
        GC.KeepAlive((object)this);
        return isProjection;
      }
      set
      {
        Module1.SetFaceLoadProjected((CFaceLoadBase*)Wrapped(), value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe Direction Direction
    {
      get
      {
        Direction direction = (Direction)Module1.GetFaceLoadDirection((CFaceLoadBase*)Wrapped());
        GC.KeepAlive((object)this);
        return direction;
      }
      set
      {
        Module1.SetFaceLoadDirection((CFaceLoadBase*)Wrapped(), (Pellenex.Direction)value);
        GC.KeepAlive((object)this);
      }
    }

    public unsafe string Name
    {
      get
      {
        string stdstring = new string(Module1.GetStringBuffer((ATL.NativeString*)Module1.GetEntityName((Pellenex.NamedEntity*)Wrapped())));
        GC.KeepAlive((object)this);
        return stdstring;
      }
    }

    public unsafe Vector2 Position
    {
      get
      {
        // Builds a new Vector2 from the native position on every read.
        Vector2 vector2 = new Vector2(Module1.GetFaceLoadPosition((CFaceLoadBase*)Wrapped()));
        GC.KeepAlive((object)this);
        return vector2;
      }
    }

    /// <summary>
    /// Returns the enum member name of the native load type, such as CONSTANT; a value with no
    /// matching FaceLoadType member comes back as its number, as Enum.ToString does.
    /// </summary>
    public unsafe string TypeAsString()
    {
            CFaceLoadBase.Load2D type = Module1.GetFaceLoadType((CFaceLoadBase*)Wrapped());
            GC.KeepAlive((object)this);

            string str = ((FaceLoadType)type).ToString();
      GC.KeepAlive((object)this);
      return str;
    }
  }
}
