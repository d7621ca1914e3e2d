/*
 * Wraps native memory handling and enum translation for a managed API layer. Every typed
 * Allocate*Array method funnels into AllocateElements, which checks the element count against a
 * per-type cap, multiplies by the element size and picks one of two allocators by byte count. The
 * Release*, Destroy* and Deallocate* methods forward native pointers to their teardown routines,
 * some only after a null check on a pointer stored inside a handle. Reset* methods copy the shared
 * static value aba into individual static fields. The converter pairs translate GsaAPI enums to
 * Pellenex enums and back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
  #region Methods

  /// <summary>
  /// Takes a pointer to a native NamedEntity; DestroyLoadCaseTitle reaches it by casting a load
  /// case title pointer to this type.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal unsafe static extern void DeleteNamedEntity(Pellenex.NamedEntity* entity);

  /// <summary>
  /// Sized overload that takes the block together with a byte count. CloneLoadCaseTitle passes 192,
  /// the same count it allocated with, and DeallocateIoHandle passes 6.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [method: MethodImpl(MethodImplOptions.Unmanaged|MethodImplOptions.PreserveSig)]
  internal unsafe static extern void delete(void* block, ulong size);

  /// <summary>
  /// Overload taking only the block pointer, so a single void* argument binds here rather than to
  /// the sized or three-argument forms.
  /// </summary>
  [SuppressUnmanagedCodeSecurity]
  [DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", SetLastError = true)]
  [MethodImpl(MethodImplOptions.Unmanaged)]
  internal unsafe static extern void delete(void* block);

  #endregion

  /// <summary>
  /// Shared back end for every typed array allocator. The caller supplies the element count, a cap
  /// on that count and the element size in bytes, and gets back an untyped pointer to count *
  /// elementSize bytes, or null for a zero-byte request.
  /// </summary>
  private static unsafe void* AllocateElements(ulong count, ulong maxCount, ulong elementSize)
  {
    // Each caller's cap is ulong.MaxValue divided by its element size, rounded down, so any count
    // up to the cap keeps the multiplication below from wrapping. Example: for 88-byte elements
    // the cap is 209622091746699450, and 209622091746699450 × 88 = 18446744073709551600 still fits
    // in 64 bits.
    if (count > maxCount)
    {
      // Handles a count above the cap before any byte size is computed.
      ayc();
    }
    // Example: AllocateIntArray with count 1000 and element size 4 gives 4000 bytes.
    ulong byteCount = count * elementSize;
    // Requests of 4096 bytes or more go to azv and smaller nonzero ones to @new; exactly 4096
    // takes the azv path. Continuing the example, 1000 ints (4000 bytes) go to @new, while 1024
    // ints (4096 bytes) go to azv.
    if (byteCount >= 4096ul)
    {
      return azv(byteCount);
    }
    if (byteCount != 0ul)
    {
      return @new(byteCount);
    }
    // A count of zero yields null without calling either allocator, so callers must accept null
    // for an empty array.
    return null;
  }

  /// <summary>
  /// Copies the shared static value aba into aay, so after the call that field equals aba. The
  /// Reset*State methods further down follow the same pattern, each for its own field.
  /// </summary>
  internal static unsafe void ResetPrimaryFlag()
  {
    aay = aba;
  }

  /// <summary>
  /// Forwards to azb with no null check of its own; the handle-based release methods further down
  /// test the stored pointer first.
  /// </summary>
  internal static unsafe void ReleaseAqBuffer(NativeBlock24Slot32* buffer)
  {
    azb(buffer);
  }

  /// <summary>
  /// Returns a fixed constant and ignores the allocator argument; the value is one less than the
  /// one GetMaxAhSize returns.
  /// </summary>
  internal static unsafe ulong GetMaxAdSize(std.ad* allocator)
  {
    return 9223372036854775806ul;
  }

  /// <summary>
  /// Empty body: the buffer is not touched, so calling it has no effect.
  /// </summary>
  internal static unsafe void ReleaseAwBuffer(std.aw* buffer)
  {
  }

  /// <summary>
  /// Empty body, like ReleaseAwBuffer.
  /// </summary>
  internal static unsafe void ReleaseAxBuffer(std.ax* buffer)
  {
  }

  internal static unsafe void ReleaseBbBuffer(NativeBlock24Slot33* buffer)
  {
    azi(buffer);
  }

  /// <summary>
  /// Empty body, as is ReleaseBxtyAz below; the storage passed in is left unchanged.
  /// </summary>
  internal static unsafe void ReleaseBxtyAy(std.ay._Bxty* buffer)
  {
  }

  internal static unsafe void ReleaseBxtyAz(std.az._Bxty* buffer)
  {
  }

  /// <summary>
  /// Empty body: neither the int range from first to last nor the allocator is touched.
  /// </summary>
  internal static unsafe void ReleaseArRange(int* first, int* last, std.ar* allocator)
  {
  }

  /// <summary>
  /// Two bytes per char; the cap 9223372036854775807 is ulong.MaxValue / 2 rounded down, so count ×
  /// 2 cannot exceed 64 bits.
  /// </summary>
  internal static unsafe char* AllocateCharArray(std.au* allocator, ulong count)
  {
    return (char*)AllocateElements(count, 9223372036854775807ul, 2ul);
  }

  /// <summary>
  /// Returns a constant regardless of the allocator passed in; nothing is computed.
  /// </summary>
  internal static unsafe ulong GetMaxAhSize(std.ah* allocator)
  {
    return 9223372036854775807ul;
  }

  /// <summary>
  /// Four bytes per int; the cap 4611686018427387903 is ulong.MaxValue / 4 rounded down.
  /// </summary>
  internal static unsafe int* AllocateIntArray(std.ar* allocator, ulong count)
  {
    return (int*)AllocateElements(count, 4611686018427387903ul, 4ul);
  }

  /// <summary>
  /// The three-argument delete overloads differ only in the namespace of their tag type (c, d, e,
  /// g) and all have empty bodies, so neither block nor place is released by them.
  /// </summary>
  internal static unsafe void delete(void* block, void* place, c.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// Same reset pattern as ResetPrimaryFlag, writing aba into aco.
  /// </summary>
  internal static unsafe void ResetSecondaryFlag()
  {
    aco = aba;
  }

  /// <summary>
  /// Allocates 192 raw bytes, lets bab build a copy of source in them and returns bab's result. If
  /// the allocation yields null, null is returned and bab is never called.
  /// </summary>
  internal static unsafe Pellenex.Data.CLoadCaseTitle* CloneLoadCaseTitle(Pellenex.Data.CLoadCaseTitle* source)
  {
    Pellenex.Data.CLoadCaseTitle* memory = (Pellenex.Data.CLoadCaseTitle*)@new(192ul);
    if (memory == null)
    {
      return null;
    }
    // Set only after bab returns, so the finally block can tell a completed copy from one that
    // threw partway.
    bool constructed = false;
    try
    {
      Pellenex.Data.CLoadCaseTitle* copy = bab(memory, source);
      constructed = true;
      return copy;
    }
    finally
    {
      // When bab throws, the 192-byte block is freed through the sized delete with the same byte
      // count used to allocate it, and the exception keeps propagating. On success the block is
      // left to the caller.
      if (!constructed)
      {
        delete(memory, 192ul);
      }
    }
  }

  /// <summary>
  /// Treats the title pointer as a NamedEntity pointer and hands it to the native
  /// DeleteNamedEntity.
  /// </summary>
  internal static unsafe void DestroyLoadCaseTitle(Pellenex.Data.CLoadCaseTitle* title)
  {
    DeleteNamedEntity((Pellenex.NamedEntity*)title);
  }

  /// <summary>
  /// Passes the same address twice, once viewed as a NativeBlock16 item and once as the std type
  /// bbl takes second. The Destroy*Pair methods from here through DestroyCzPair, and those from
  /// DestroyLlPair to DestroyLzPair, use this same two-view call with their own routines.
  /// </summary>
  internal static unsafe void DestroyCmPair(std.cm* pair)
  {
    bbl((NativeBlock16Item51*)pair, (std.ep*)pair);
  }

  internal static unsafe void DestroyCuPair(std.cu* pair)
  {
    bbk((NativeBlock16Item78*)pair, (std.en*)pair);
  }

  internal static unsafe void DestroyCnPair(std.cn* pair)
  {
    bbj((NativeBlock16Item47*)pair, (std.ek*)pair);
  }

  internal static unsafe void DestroyCvPair(std.cv* pair)
  {
    bbi((NativeBlock16Item75*)pair, (std.ei*)pair);
  }

  internal static unsafe void DestroyCoPair(std.co* pair)
  {
    bbh((NativeBlock16Item48*)pair, (std.ef*)pair);
  }

  internal static unsafe void DestroyCxPair(std.cx* pair)
  {
    bbg((NativeBlock16Item76*)pair, (std.ed*)pair);
  }

  internal static unsafe void DestroyCpPair(std.cp* pair)
  {
    bbf((NativeBlock16Item49*)pair, (std.ea*)pair);
  }

  internal static unsafe void DestroyCzPair(std.cz* pair)
  {
    bbe((NativeBlock16Item77*)pair, (std.dy*)pair);
  }

  /// <summary>
  /// Forwards straight to bbb; like the other Release*Buffer methods that have a body, it adds no
  /// null check.
  /// </summary>
  internal static unsafe void ReleaseDvBuffer(NativeBlock24Slot27* buffer)
  {
    bbb(buffer);
  }

  internal static unsafe void ReleaseAoBuffer(std.ao* buffer)
  {
    bbc(buffer);
  }

  /// <summary>
  /// Empty body: the double range and its allocator are left untouched.
  /// </summary>
  internal static unsafe void ReleaseDoubleRange(double* first, double* last, std.eq* allocator)
  {
  }

  /// <summary>
  /// 88-byte elements with cap ulong.MaxValue / 88. The allocator argument is not read, here or in
  /// any other Allocate*Array method.
  /// </summary>
  internal static unsafe std.ew* AllocateEwArray(std.ea* allocator, ulong count)
  {
    return (std.ew*)AllocateElements(count, 209622091746699450ul, 88ul);
  }

  internal static unsafe std.ex* AllocateExArray(std.ef* allocator, ulong count)
  {
    return (std.ex*)AllocateElements(count, 115292150460684697ul, 160ul);
  }

  internal static unsafe std.ey* AllocateEyArray(std.ek* allocator, ulong count)
  {
    return (std.ey*)AllocateElements(count, 153722867280912930ul, 120ul);
  }

  /// <summary>
  /// 232-byte elements, the same size and cap that AllocateTyArray uses.
  /// </summary>
  internal static unsafe std.ez* AllocateEzArray(std.ep* allocator, ulong count)
  {
    return (std.ez*)AllocateElements(count, 79511827903920481ul, 232ul);
  }

  internal static unsafe double* AllocateDoubleArray(std.eq* allocator, ulong count)
  {
    // Eight bytes per double; the cap 2305843009213693951 is ulong.MaxValue / 8 rounded down.
    return (double*)AllocateElements(count, 2305843009213693951ul, 8ul);
  }

  /// <summary>
  /// Single-view variant: the pair is cast to one std type and passed to one routine. DestroyGbPair
  /// sends a different NativeBlock16 item type to the same bds routine under the same std.fx view.
  /// </summary>
  internal static unsafe void DestroyFwPair(NativeBlock16Item16* pair)
  {
    bds((std.fx*)pair);
  }

  internal static unsafe void DestroyFyPair(NativeBlock16Item31* pair)
  {
    bdp((std.fr*)pair);
  }

  internal static unsafe void DestroyFzPair(NativeBlock16Item30* pair)
  {
    bdq((std.ft*)pair);
  }

  internal static unsafe void DestroyGaPair(NativeBlock16Item29* pair)
  {
    bdr((std.fv*)pair);
  }

  internal static unsafe void DestroyGbPair(NativeBlock16Item32* pair)
  {
    bds((std.fx*)pair);
  }

  internal static unsafe void delete(void* block, void* place, e.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// Another field reset to aba; the Reset*State methods that follow differ only in the field they
  /// write.
  /// </summary>
  internal static unsafe void ResetAcxState()
  {
    acx = aba;
  }

  internal static unsafe void ResetAdfState()
  {
    adf = aba;
  }

  internal static unsafe void ResetAdwState()
  {
    adw = aba;
  }

  internal static unsafe void ResetAejState()
  {
    aej = aba;
  }

  internal static unsafe void ResetAeqState()
  {
    aeq = aba;
  }

  internal static unsafe void ResetAexState()
  {
    aex = aba;
  }

  internal static unsafe void ResetAfkState()
  {
    afk = aba;
  }

  internal static unsafe void ResetAfrState()
  {
    afr = aba;
  }

  internal static unsafe void ResetAfyState()
  {
    afy = aba;
  }

  internal static unsafe void ResetAgfState()
  {
    agf = aba;
  }

  internal static unsafe void ResetAgmState()
  {
    agm = aba;
  }

  internal static unsafe void ResetAgtState()
  {
    agt = aba;
  }

  internal static unsafe void ResetAhaState()
  {
    aha = aba;
  }

  /// <summary>
  /// Maps each of the five named EntityType values onto the SelType member of the same name. Any
  /// other value, such as an integer cast to EntityType outside those five, throws
  /// ArgumentException.
  /// </summary>
  internal static Pellenex.SelType ConvertEntityTypeToSelType(GsaAPI.EntityType type)
  {
    switch (type)
    {
      case GsaAPI.EntityType.Undefined:
        return Pellenex.SelType.Undefined;
      case GsaAPI.EntityType.Node:
        return Pellenex.SelType.Node;
      case GsaAPI.EntityType.Element:
        return Pellenex.SelType.Element;
      case GsaAPI.EntityType.Member:
        return Pellenex.SelType.Member;
      case GsaAPI.EntityType.Case:
        return Pellenex.SelType.Case;
      default:
        throw new ArgumentException("Invalid EntityType EntityList");
    }
  }

  /// <summary>
  /// Inverse of ConvertEntityTypeToSelType over the same five members, so a round trip through both
  /// returns the starting value. Unmatched SelType values throw with the same message text.
  /// </summary>
  internal static GsaAPI.EntityType ConvertSelTypeToEntityType(Pellenex.SelType type)
  {
    switch (type)
    {
      case Pellenex.SelType.Undefined:
        return GsaAPI.EntityType.Undefined;
      case Pellenex.SelType.Node:
        return GsaAPI.EntityType.Node;
      case Pellenex.SelType.Element:
        return GsaAPI.EntityType.Element;
      case Pellenex.SelType.Member:
        return GsaAPI.EntityType.Member;
      case Pellenex.SelType.Case:
        return GsaAPI.EntityType.Case;
      default:
        throw new ArgumentException("Invalid EntityType EntityList");
    }
  }

  internal static unsafe void ResetAhhState()
  {
    ahh = aba;
  }

  internal static unsafe void ResetAhyState()
  {
    ahy = aba;
  }

  internal static unsafe void ResetAilState()
  {
    ail = aba;
  }

  internal static unsafe void ResetAjaState()
  {
    aja = aba;
  }

  /// <summary>
  /// Empty body: the rapidjson buffer is not released here.
  /// </summary>
  internal unsafe static void ReleaseAkBuffer(rapidjson.ak* buffer)
  {
  }

  internal static unsafe void ResetAjhState()
  {
    ajh = aba;
  }

  internal static unsafe void ResetAjoState()
  {
    ajo = aba;
  }

  internal static unsafe void ResetAjvState()
  {
    ajv = aba;
  }

  internal static unsafe void ResetAkcState()
  {
    akc = aba;
  }

  /// <summary>
  /// Reads the first eight bytes of the handle as the address it holds and calls bgu with that
  /// address and 1u only when it is nonzero, so a handle holding zero leads to no call.
  /// </summary>
  internal static unsafe void DeallocateHxHandle(GraphicDrawResultPointer* handle)
  {
    ulong target = (ulong)(*(long*)handle);
    if (target != 0ul)
    {
      bgu(target, 1u);
    }
  }

  /// <summary>
  /// Calls bgz, the same routine ReleaseUvHandle uses after reading a pointer out of its handle;
  /// here the buffer pointer is passed directly.
  /// </summary>
  internal static unsafe void ReleaseHwBuffer(NativeBlock24Slot02* buffer)
  {
    bgz(buffer);
  }

  /// <summary>
  /// Calls bha directly; ReleaseUuHandle reaches the same routine through a stored pointer.
  /// </summary>
  internal static unsafe void ReleaseHuBuffer(NativeBlock24Slot25* buffer)
  {
    bha(buffer);
  }

  internal static unsafe void ResetAkpState()
  {
    akp = aba;
  }

  internal static unsafe void ResetAlgState()
  {
    alg = aba;
  }

  internal static unsafe void delete(void* block, void* place, d.__clr_placement_new_t tag)
  {
  }

  internal static unsafe void ResetAltState()
  {
    alt = aba;
  }

  internal static unsafe void ResetAmgState()
  {
    amg = aba;
  }

  internal static unsafe void ResetAmtState()
  {
    amt = aba;
  }

  internal static unsafe void ResetAnhState()
  {
    anh = aba;
  }

  internal static unsafe void ResetAoeState()
  {
    aoe = aba;
  }

  /// <summary>
  /// Reads the pointer stored at the start of the handle and, when it is non-null, frees it through
  /// the sized delete with a byte count of 6. A null stored pointer leads to no call.
  /// </summary>
  internal static unsafe void DeallocateIoHandle(std.io* handle)
  {
    void* target = *(void**)handle;
    if (target != null)
    {
      delete(target, 6ul);
    }
  }

  internal static unsafe void ResetAorState()
  {
    aor = aba;
  }

  internal static unsafe void ResetApeState()
  {
    ape = aba;
  }

  internal static unsafe void ResetAplState()
  {
    apl = aba;
  }

  internal static unsafe void ResetAqeState()
  {
    aqe = aba;
  }

  /// <summary>
  /// One-to-one mapping of the eight managed support types onto the CProp2D enum members of the
  /// same name. Values outside those eight throw ArgumentException.
  /// </summary>
  internal static Pellenex.Data.CProp2D.SupType GetNativeSupportType(GsaAPI.SupportType type)
  {
    switch (type)
    {
      case GsaAPI.SupportType.Undefined:
        return Pellenex.Data.CProp2D.SupType.Undefined;
      case GsaAPI.SupportType.Auto:
        return Pellenex.Data.CProp2D.SupType.Auto;
      case GsaAPI.SupportType.AllEdges:
        return Pellenex.Data.CProp2D.SupType.AllEdges;
      case GsaAPI.SupportType.ThreeEdges:
        return Pellenex.Data.CProp2D.SupType.ThreeEdges;
      case GsaAPI.SupportType.TwoEdges:
        return Pellenex.Data.CProp2D.SupType.TwoEdges;
      case GsaAPI.SupportType.TwoAdjacentEdges:
        return Pellenex.Data.CProp2D.SupType.TwoAdjacentEdges;
      case GsaAPI.SupportType.OneEdge:
        return Pellenex.Data.CProp2D.SupType.OneEdge;
      case GsaAPI.SupportType.Cantilever:
        return Pellenex.Data.CProp2D.SupType.Cantilever;
      default:
        throw new ArgumentException("Invalid support type");
    }
  }

  /// <summary>
  /// Reverse of GetNativeSupportType over the same eight members; an unlisted native value throws
  /// instead of falling back to Undefined.
  /// </summary>
  internal static GsaAPI.SupportType GetManagedSupportType(Pellenex.Data.CProp2D.SupType type)
  {
    switch (type)
    {
      case Pellenex.Data.CProp2D.SupType.Undefined:
        return GsaAPI.SupportType.Undefined;
      case Pellenex.Data.CProp2D.SupType.Auto:
        return GsaAPI.SupportType.Auto;
      case Pellenex.Data.CProp2D.SupType.AllEdges:
        return GsaAPI.SupportType.AllEdges;
      case Pellenex.Data.CProp2D.SupType.ThreeEdges:
        return GsaAPI.SupportType.ThreeEdges;
      case Pellenex.Data.CProp2D.SupType.TwoEdges:
        return GsaAPI.SupportType.TwoEdges;
      case Pellenex.Data.CProp2D.SupType.TwoAdjacentEdges:
        return GsaAPI.SupportType.TwoAdjacentEdges;
      case Pellenex.Data.CProp2D.SupType.OneEdge:
        return GsaAPI.SupportType.OneEdge;
      case Pellenex.Data.CProp2D.SupType.Cantilever:
        return GsaAPI.SupportType.Cantilever;
      default:
        throw new ArgumentException("Invalid support type");
    }
  }

  internal static unsafe void delete(void* block, void* place, g.__clr_placement_new_t tag)
  {
  }

  /// <summary>
  /// The reset block resumes after the support type converters, each method still overwriting one
  /// field with aba.
  /// </summary>
  internal static unsafe void ResetAqlState()
  {
    aql = aba;
  }

  internal static unsafe void ResetAqyState()
  {
    aqy = aba;
  }

  internal static unsafe void ResetArfState()
  {
    arf = aba;
  }

  internal static unsafe void ResetArsState()
  {
    ars = aba;
  }

  internal static unsafe void ResetAsfState()
  {
    asf = aba;
  }

  internal static unsafe void ResetAsmState()
  {
    asm = aba;
  }

  internal static unsafe void ResetAstState()
  {
    ast = aba;
  }

  internal static unsafe void ResetAtaState()
  {
    ata = aba;
  }

  internal static unsafe void ResetAvqState()
  {
    avq = aba;
  }

  /// <summary>
  /// Two-view teardown: the std.ll pair reaches boe both as a NativeBlock16Item46 and as a std.rd,
  /// with both views sharing one address.
  /// </summary>
  internal static unsafe void DestroyLlPair(std.ll* pair)
  {
    boe((NativeBlock16Item46*)pair, (std.rd*)pair);
  }

  internal static unsafe void DestroyJzPair(std.jz* pair)
  {
    bod((NativeBlock16Item52*)pair, (std.rc*)pair);
  }

  internal static unsafe void DestroyKaPair(std.ka* pair)
  {
    boc((NativeBlock16Item61*)pair, (std.ra*)pair);
  }

  internal static unsafe void DestroyKbPair(std.kb* pair)
  {
    bob((NativeBlock16Item53*)pair, (std.qy*)pair);
  }

  internal static unsafe void DestroyKcPair(std.kc* pair)
  {
    boa((NativeBlock16Item60*)pair, (std.qw*)pair);
  }

  internal static unsafe void DestroyLmPair(std.lm* pair)
  {
    bnz((NativeBlock16Item54*)pair, (std.qu*)pair);
  }

  internal static unsafe void DestroyKdPair(std.kd* pair)
  {
    bny((NativeBlock16Item65*)pair, (std.qt*)pair);
  }

  internal static unsafe void DestroyKePair(std.ke* pair)
  {
    bnx((NativeBlock16Item64*)pair, (std.qr*)pair);
  }

  internal static unsafe void DestroyKfPair(std.kf* pair)
  {
    bnw((NativeBlock16Item62*)pair, (std.qp*)pair);
  }

  internal static unsafe void DestroyKgPair(std.kg* pair)
  {
    bnv((NativeBlock16Item63*)pair, (std.qn*)pair);
  }

  internal static unsafe void DestroyKhPair(std.kh* pair)
  {
    bnu((NativeBlock16Item56*)pair, (std.ql*)pair);
  }

  internal static unsafe void DestroyKiPair(std.ki* pair)
  {
    bnt((NativeBlock16Item55*)pair, (std.qj*)pair);
  }

  internal static unsafe void DestroyKjPair(std.kj* pair)
  {
    bns((NativeBlock16Item57*)pair, (std.qh*)pair);
  }

  internal static unsafe void DestroyKkPair(std.kk* pair)
  {
    bnr((NativeBlock16Item74*)pair, (std.qf*)pair);
  }

  internal static unsafe void DestroyLnPair(std.ln* pair)
  {
    bnq((NativeBlock16Item50*)pair, (std.qd*)pair);
  }

  internal static unsafe void DestroyKlPair(std.kl* pair)
  {
    bnp((NativeBlock16Item59*)pair, (std.qb*)pair);
  }

  internal static unsafe void DestroyKmPair(std.km* pair)
  {
    bno((NativeBlock16Item58*)pair, (std.pz*)pair);
  }

  internal static unsafe void DestroyLpPair(std.lp* pair)
  {
    bnn((NativeBlock16Item67*)pair, (std.px*)pair);
  }

  internal static unsafe void DestroyLqPair(std.lq* pair)
  {
    bnm((NativeBlock16Item71*)pair, (std.pw*)pair);
  }

  internal static unsafe void DestroyLrPair(std.lr* pair)
  {
    bnl((NativeBlock16Item72*)pair, (std.pt*)pair);
  }

  internal static unsafe void DestroyLsPair(std.ls* pair)
  {
    bnk((NativeBlock16Item70*)pair, (std.pq*)pair);
  }

  internal static unsafe void DestroyLtPair(std.lt* pair)
  {
    bnj((NativeBlock16Item73*)pair, (std.pn*)pair);
  }

  internal static unsafe void DestroyLuPair(std.lu* pair)
  {
    bni((NativeBlock16Item69*)pair, (std.pm*)pair);
  }

  internal static unsafe void DestroyLvPair(std.lv* pair)
  {
    bnh((NativeBlock16Item66*)pair, (std.pl*)pair);
  }

  internal static unsafe void DestroyLwPair(std.lw* pair)
  {
    bng((NativeBlock16Item68*)pair, (std.pk*)pair);
  }

  internal static unsafe void DestroyKoPair(std.ko* pair)
  {
    bnf((NativeBlock16Item41*)pair, (std.pj*)pair);
  }

  internal static unsafe void DestroyKpPair(std.kp* pair)
  {
    bne((NativeBlock16Item36*)pair, (std.ph*)pair);
  }

  internal static unsafe void DestroyKqPair(std.kq* pair)
  {
    bnd((NativeBlock16Item40*)pair, (std.pf*)pair);
  }

  /// <summary>
  /// Takes a NativeBlock16A rather than a std type, yet makes the same two-view call, to bof.
  /// </summary>
  internal static unsafe void DestroyCfPair(NativeBlock16A* pair)
  {
    bof((NativeBlock16Item33*)pair, (std.re*)pair);
  }

  internal static unsafe void DestroyKrPair(std.kr* pair)
  {
    bnc((NativeBlock16Item45*)pair, (std.pd*)pair);
  }

  internal static unsafe void DestroyKsPair(std.ks* pair)
  {
    bnb((NativeBlock16Item44*)pair, (std.pb*)pair);
  }

  internal static unsafe void DestroyKnPair(std.kn* pair)
  {
    bna((NativeBlock16Item35*)pair, (std.oz*)pair);
  }

  internal static unsafe void DestroyKtPair(std.kt* pair)
  {
    bmz((NativeBlock16Item42*)pair, (std.ox*)pair);
  }

  internal static unsafe void DestroyKuPair(std.ku* pair)
  {
    bmy((NativeBlock16Item43*)pair, (std.ov*)pair);
  }

  internal static unsafe void DestroyKvPair(std.kv* pair)
  {
    bmx((NativeBlock16Item38*)pair, (std.ot*)pair);
  }

  internal static unsafe void DestroyKwPair(std.kw* pair)
  {
    bmv((NativeBlock16Item37*)pair, (std.oo*)pair);
  }

  internal static unsafe void DestroyKxPair(std.kx* pair)
  {
    bmu((NativeBlock16Item39*)pair, (std.ol*)pair);
  }

  /// <summary>
  /// Takes a NativeBlock16B and makes the two-view call to bmt.
  /// </summary>
  internal static unsafe void DestroyLzPair(NativeBlock16B* pair)
  {
    bmt((NativeBlock16Item34*)pair, (std.oi*)pair);
  }

  /// <summary>
  /// Begins a run of Release*Buffer forwarders. Each passes its buffer unchanged to one routine
  /// (bkm through ble, then bln) with no check of its own.
  /// </summary>
  internal static unsafe void ReleaseJhBuffer(NativeBlock24Slot16* buffer)
  {
    bkm(buffer);
  }

  internal static unsafe void ReleaseJnBuffer(NativeBlock24Slot10* buffer)
  {
    bkn(buffer);
  }

  internal static unsafe void ReleaseJmBuffer(NativeBlock24Slot11* buffer)
  {
    bko(buffer);
  }

  internal static unsafe void ReleaseJlBuffer(NativeBlock24Slot13* buffer)
  {
    bkp(buffer);
  }

  internal static unsafe void ReleaseJkBuffer(NativeBlock24Slot09* buffer)
  {
    bkq(buffer);
  }

  internal static unsafe void ReleaseJjBuffer(NativeBlock24Slot07* buffer)
  {
    bkr(buffer);
  }

  internal static unsafe void ReleaseJiBuffer(NativeBlock24Slot04* buffer)
  {
    bks(buffer);
  }

  internal static unsafe void ReleaseMdBuffer(std.md* buffer)
  {
    bkt(buffer);
  }

  internal static unsafe void ReleaseMfBuffer(std.mf* buffer)
  {
    bkv(buffer);
  }

  internal static unsafe void ReleaseJyBuffer(NativeBlock24Slot12* buffer)
  {
    bkw(buffer);
  }

  internal static unsafe void ReleaseJxBuffer(NativeBlock24Slot18* buffer)
  {
    bkx(buffer);
  }

  internal static unsafe void ReleaseJwBuffer(NativeBlock24Slot17* buffer)
  {
    bky(buffer);
  }

  internal static unsafe void ReleaseJqBuffer(NativeBlock24Slot03* buffer)
  {
    bkz(buffer);
  }

  internal static unsafe void ReleaseJvBuffer(NativeBlock24Slot19* buffer)
  {
    bla(buffer);
  }

  internal static unsafe void ReleaseJuBuffer(NativeBlock24Slot20* buffer)
  {
    blb(buffer);
  }

  internal static unsafe void ReleaseJtBuffer(NativeBlock24Slot14* buffer)
  {
    blc(buffer);
  }

  internal static unsafe void ReleaseJsBuffer(NativeBlock24Slot06* buffer)
  {
    bld(buffer);
  }

  internal static unsafe void ReleaseJrBuffer(NativeBlock24Slot15* buffer)
  {
    ble(buffer);
  }

  internal static unsafe void ReleaseApBuffer(NativeBlock24Slot01* buffer)
  {
    bln(buffer);
  }

  /// <summary>
  /// Eight-byte elements with the same cap as AllocateDoubleArray.
  /// </summary>
  internal static unsafe std.ky* AllocateKyArray(std.rm* allocator, ulong count)
  {
    return (std.ky*)AllocateElements(count, 2305843009213693951ul, 8ul);
  }

  /// <summary>
  /// 48-byte elements; cap 384307168202282325 is ulong.MaxValue / 48 rounded down.
  /// </summary>
  internal static unsafe std.ry* AllocateRyArray(std.rn* allocator, ulong count)
  {
    return (std.ry*)AllocateElements(count, 384307168202282325ul, 48ul);
  }

  /// <summary>
  /// Empty body: the item passed in is not released.
  /// </summary>
  internal static unsafe void ReleaseSqBuffer(NativeBlock16Item79* buffer)
  {
  }

  internal static unsafe std.sb* AllocateSbArray(std.oi* allocator, ulong count)
  {
    return (std.sb*)AllocateElements(count, 288230376151711743ul, 64ul);
  }

  /// <summary>
  /// Reads the guard's first eight bytes as an address and calls bqb on it only when it is nonzero;
  /// a guard holding zero leads to no call.
  /// </summary>
  internal static unsafe void ReleaseClearGuard(std.ly._Clear_guard* guard)
  {
    ulong target = (ulong)(*(long*)guard);
    if (target != 0ul)
    {
      bqb(target);
    }
  }

  /// <summary>
  /// Loads the NativeBlock24Slot25 pointer stored at the start of the handle and passes it to bha
  /// only when non-null, the same routine ReleaseHuBuffer calls unconditionally.
  /// </summary>
  internal static unsafe void ReleaseUuHandle(std.uu* handle)
  {
    NativeBlock24Slot25* target = *(NativeBlock24Slot25**)handle;
    if (target != null)
    {
      bha(target);
    }
  }

  /// <summary>
  /// Same pattern for NativeBlock24Slot02, calling bgz only when the stored pointer is non-null.
  /// </summary>
  internal static unsafe void ReleaseUvHandle(std.uv* handle)
  {
    NativeBlock24Slot02* target = *(NativeBlock24Slot02**)handle;
    if (target != null)
    {
      bgz(target);
    }
  }

  /// <summary>
  /// Same zero test as ReleaseClearGuard, but the release goes through bgy.
  /// </summary>
  internal static unsafe void ReleaseUwHandle(std.uw* handle)
  {
    ulong target = (ulong)(*(long*)handle);
    if (target != 0ul)
    {
      bgy(target);
    }
  }

  /// <summary>
  /// 232-byte elements, the same size and cap as AllocateEzArray.
  /// </summary>
  internal static unsafe std.ty* AllocateTyArray(std.ol* allocator, ulong count)
  {
    return (std.ty*)AllocateElements(count, 79511827903920481ul, 232ul);
  }

  /// <summary>
  /// AllocateTzArray and AllocateUaArray share the 248-byte size and the cap 74382032555280450.
  /// </summary>
  internal static unsafe std.tz* AllocateTzArray(std.oo* allocator, ulong count)
  {
    return (std.tz*)AllocateElements(count, 74382032555280450ul, 248ul);
  }

  internal static unsafe std.ua* AllocateUaArray(std.ot* allocator, ulong count)
  {
    return (std.ua*)AllocateElements(count, 74382032555280450ul, 248ul);
  }

  internal static unsafe std.ub* AllocateUbArray(std.ov* allocator, ulong count)
  {
    return (std.ub*)AllocateElements(count, 82351536043346212ul, 224ul);
  }

  internal static unsafe std.uc* AllocateUcArray(std.ox* allocator, ulong count)
  {
    return (std.uc*)AllocateElements(count, 32940614417338485ul, 560ul);
  }

  internal static unsafe std.ud* AllocateUdArray(std.oz* allocator, ulong count)
  {
    return (std.ud*)AllocateElements(count, 60680079189834051ul, 304ul);
  }

  internal static unsafe std.ue* AllocateUeArray(std.pb* allocator, ulong count)
  {
    return (std.ue*)AllocateElements(count, 76861433640456465ul, 240ul);
  }

  internal static unsafe std.uf* AllocateUfArray(std.pd* allocator, ulong count)
  {
    return (std.uf*)AllocateElements(count, 33418014626285419ul, 552ul);
  }

  internal static unsafe std.ug* AllocateUgArray(std.pf* allocator, ulong count)
  {
    return (std.ug*)AllocateElements(count, 6722574370885405ul, 2744ul);
  }

  internal static unsafe std.uh* AllocateUhArray(std.ph* allocator, ulong count)
  {
    return (std.uh*)AllocateElements(count, 40453386126556034ul, 456ul);
  }

  internal static unsafe std.ui* AllocateUiArray(std.pj* allocator, ulong count)
  {
    return (std.ui*)AllocateElements(count, 45212608023797920ul, 408ul);
  }

  /// <summary>
  /// Single-view teardown: the pair is reinterpreted as std.uy and passed to bvj. DestroyVwPair
  /// through DestroyWgPair have the same shape, each with its own routine.
  /// </summary>
  internal static unsafe void DestroyVvPair(NativeBlock16Item24* pair)
  {
    bvj((std.uy*)pair);
  }

  internal static unsafe void DestroyVwPair(NativeBlock16Item19* pair)
  {
    bvk((std.va*)pair);
  }

  internal static unsafe void DestroyVxPair(NativeBlock16Item23* pair)
  {
    bvl((std.vc*)pair);
  }

  internal static unsafe void DestroyVyPair(NativeBlock16Item28* pair)
  {
    bvm((std.ve*)pair);
  }

  internal static unsafe void DestroyVzPair(NativeBlock16Item27* pair)
  {
    bvn((std.vg*)pair);
  }

  internal static unsafe void DestroyWaPair(NativeBlock16Item18* pair)
  {
    bvo((std.vi*)pair);
  }

  internal static unsafe void DestroyWbPair(NativeBlock16Item25* pair)
  {
    bvp((std.vk*)pair);
  }

  internal static unsafe void DestroyWcPair(NativeBlock16Item26* pair)
  {
    bvq((std.vm*)pair);
  }

  internal static unsafe void DestroyWdPair(NativeBlock16Item21* pair)
  {
    bvr((std.vo*)pair);
  }

  internal static unsafe void DestroyWePair(NativeBlock16Item20* pair)
  {
    bvs((std.vq*)pair);
  }

  internal static unsafe void DestroyWfPair(NativeBlock16Item22* pair)
  {
    bvt((std.vs*)pair);
  }

  internal static unsafe void DestroyWgPair(NativeBlock16Item17* pair)
  {
    bvu((std.vu*)pair);
  }

  internal static unsafe Pellenex.Triangle* AllocateTriangleArray(std.hy* allocator, ulong count)
  {
    return (Pellenex.Triangle*)AllocateElements(count, 177372539170284150ul, 104ul);
  }

  internal static unsafe Pellenex.Annotation* AllocateAnnotationArray(std.hz* allocator, ulong count)
  {
    return (Pellenex.Annotation*)AllocateElements(count, 256204778801521550ul, 72ul);
  }

  internal static unsafe Pellenex.Line* AllocateLineArray(std.ia* allocator, ulong count)
  {
    // Same 72-byte size and cap as AllocateAnnotationArray; 256204778801521550 × 72 =
    // 18446744073709551600.
    return (Pellenex.Line*)AllocateElements(count, 256204778801521550ul, 72ul);
  }

  internal static unsafe Pellenex.Data.CNodeLoad* AllocateNodeLoadArray(std.rf* allocator, ulong count)
  {
    // 552-byte elements, the same size and cap as AllocateUfArray.
    return (Pellenex.Data.CNodeLoad*)AllocateElements(count, 33418014626285419ul, 552ul);
  }

  internal static unsafe Pellenex.Data.CGridAreaLoad* AllocateGridAreaLoadArray(std.rg* allocator, ulong count)
  {
    return (Pellenex.Data.CGridAreaLoad*)AllocateElements(count, 36600682685931650ul, 504ul);
  }

  internal static unsafe Pellenex.Data.CGridLineLoad* AllocateGridLineLoadArray(std.rh* allocator, ulong count)
  {
    return (Pellenex.Data.CGridLineLoad*)AllocateElements(count, 33909456017848440ul, 544ul);
  }

  internal static unsafe Pellenex.Data.CGridPointLoad* AllocateGridPointLoadArray(std.ri* allocator, ulong count)
  {
    return (Pellenex.Data.CGridPointLoad*)AllocateElements(count, 67818912035696880ul, 272ul);
  }

  internal static unsafe Pellenex.Data.CGravityLoad* AllocateGravityLoadArray(std.rj* allocator, ulong count)
  {
    // 928-byte elements: four of them (3712 bytes) still use @new, and five (4640 bytes) cross
    // over to azv.
    return (Pellenex.Data.CGravityLoad*)AllocateElements(count, 19877956975980120ul, 928ul);
  }

  internal static unsafe Pellenex.Data.CFaceLoad* AllocateFaceLoadArray(std.rk* allocator, ulong count)
  {
    return (Pellenex.Data.CFaceLoad*)AllocateElements(count, 29946013106671350ul, 616ul);
  }

  internal static unsafe Pellenex.Data.CBeamLoad* AllocateBeamLoadArray(std.rl* allocator, ulong count)
  {
    return (Pellenex.Data.CBeamLoad*)AllocateElements(count, 32025597350190193ul, 576ul);
  }

  internal static unsafe Pellenex.Data.CGridPlane* AllocateGridPlaneArray(std.rp* allocator, ulong count)
  {
    return (Pellenex.Data.CGridPlane*)AllocateElements(count, 88686269585142075ul, 208ul);
  }

  internal static unsafe Pellenex.Data.CProp3D* AllocateProp3DArray(std.rq* allocator, ulong count)
  {
    return (Pellenex.Data.CProp3D*)AllocateElements(count, 100254043878856258ul, 184ul);
  }

  internal static unsafe Pellenex.Data.CProp2D* AllocateProp2DArray(std.rr* allocator, ulong count)
  {
    // 520-byte elements; the cap 35474507834056830 is ulong.MaxValue / 520 rounded down.
    return (Pellenex.Data.CProp2D*)AllocateElements(count, 35474507834056830ul, 520ul);
  }
}
