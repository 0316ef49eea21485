/*
 * Declares, in one static partial class, the native entry points and fixed-address static fields
 * that managed code in this program uses to reach Win32, the C runtime, MFC, the host
 * application's aced, acdb, acut and ase functions, and native C++ classes through their member
 * functions. No member has a managed body, so every call crosses directly into unmanaged code and
 * the caller owns each pointer it passes and gets back. ThisCall declarations take the native
 * object as their first pointer, while Cdecl and StdCall ones take only plain arguments. Members
 * with DllImport bind to an exported function; members marked only Unmanaged and PreserveSig bind
 * to native code inside this module. The fixed-address fields give native code stable addresses
 * for state it keeps between calls, and callers must follow each native API's own create, use and
 * release order.
 */
using ATL;
using Acad;
using Microsoft.VisualC;
using Microsoft.VisualC.MFC;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// FixedAddressValueType keeps this static at one address for the life of the application
	/// domain, so native code may hold a pointer to it across calls without the garbage collector
	/// moving it.
	/// </summary>
	[FixedAddressValueType]
	internal static int awu;

	/// <summary>
	/// Four separate fixed-address slots share this type (here and at the next three State fields);
	/// each is independent storage, so writing one never changes the others.
	/// </summary>
	[FixedAddressValueType]
	internal static b.Progress.State awx;

	/// <summary>
	/// Stored in place rather than marshaled, so native readers see the runtime's one-byte bool
	/// layout, not a four-byte BOOL.
	/// </summary>
	[FixedAddressValueType]
	internal static bool awz;

	[FixedAddressValueType]
	internal static b.Progress.State axc;

	[FixedAddressValueType]
	internal static int axe;

	[FixedAddressValueType]
	internal static b.Progress.State axh;

	[FixedAddressValueType]
	internal static b.Progress.State axk;

	/// <summary>
	/// Unsigned, so it can never go negative; decrementing it from zero wraps to 4294967295 instead
	/// of stopping at zero.
	/// </summary>
	[FixedAddressValueType]
	internal static uint __exit_list_size_app_domain;

	/// <summary>
	/// Each slot this points at is a parameterless function pointer with no return value; with the
	/// end pointer below it bounds a range, and because pointer subtraction on this type counts
	/// slots, two pointers 12 bytes apart in a 32-bit process give 3 slots.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitbegin_app_domain;

	/// <summary>
	/// Compared against the begin pointer to find how many slots are in use; when the two are equal
	/// the range is empty.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static delegate*<void>* __onexitend_app_domain;

	/// <summary>
	/// An untyped pointer carries no element size, so any arithmetic on it has to cast it to a
	/// typed pointer first.
	/// </summary>
	[FixedAddressValueType]
	internal unsafe static void* axz;

	[FixedAddressValueType]
	internal static int aya;

	/// <summary>
	/// The attributes on this and the next two imports let them run inside constrained execution
	/// regions, promise they leave state intact and succeed, skip the runtime's per-call
	/// unmanaged-code permission stack walk, and restrict callers to security-critical code.
	/// DecodePointer reverses EncodePointer, so a value stored encoded must be decoded before it is
	/// called or dereferenced.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	[SecurityCritical]
	public static extern unsafe void* DecodePointer(void* Ptr);

	/// <summary>
	/// Cdecl means the caller pops the arguments. It returns the encoded form of a null pointer;
	/// encoded values must be compared with this rather than with a raw null, since an encoded null
	/// is generally not zero.
	/// </summary>
	[DllImport("MSVCR100.dll", EntryPoint = "_encoded_null", CallingConvention = CallingConvention.Cdecl)]
	[SecurityCritical]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* _encoded_null();

	/// <summary>
	/// Encodes a pointer with a per-process secret so the stored value cannot be used directly;
	/// only DecodePointer in the same process recovers it.
	/// </summary>
	[DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
	[ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
	[SecurityCritical]
	[SuppressUnmanagedCodeSecurity]
	public static extern unsafe void* EncodePointer(void* Ptr);

	/// <summary>
	/// With ThisCall, p0 is passed as the native object pointer (this), so it must point at a live
	/// object of type ae. This name has three overloads (here, below, and one taking a wide
	/// string); C# picks one by argument types and each binds to its own native entry.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ae* bvp(ae* p0);

	/// <summary>
	/// The second ae pointer is an ordinary argument; the first stays the object the call runs on.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ae* bvp(ae* p0, ae* p1);

	/// <summary>
	/// Same single-object ThisCall shape as the overloads above, but returns nothing, so any result
	/// is visible only through the object itself.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bvq(ae* p0);

	/// <summary>
	/// The @ prefix lets the C# keyword new serve as a method name. It takes one 32-bit unsigned
	/// argument and returns an untyped pointer; a uint parameter matches a native size_t only in a
	/// 32-bit process.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void* @new(uint p0);

	/// <summary>
	/// StdCall means the callee pops its arguments. The section passed in must not be owned by any
	/// thread or used again after this call returns.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

	/// <summary>
	/// One ThisCall object pointer and no return; many declarations below share this shape for
	/// other native types, and each needs a pointer to a live object of exactly the declared type.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bvr(CAseDEntSel* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bvs(CAseLKey* p0);

	/// <summary>
	/// EAsiBoolean is an enum returned by value, not a marshaled bool, so callers compare it with
	/// the enum's named members rather than treating any nonzero value as true.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean bvt(CAseLPack* p0, EAseClassId p1);

	/// <summary>
	/// Cdecl with one untyped pointer; the native side decides how it reads the memory, so the
	/// caller must pass an address it still owns.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bvu(void* p0);

	/// <summary>
	/// Raises an MFC exception on the native side and does not return normally; a native C++
	/// exception that reaches managed code surfaces as an SEHException unless native code catches
	/// it first.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void AfxThrowOleException(int p0);

	/// <summary>
	/// Declared without DllImport, so it binds to native code in this module itself; PreserveSig
	/// returns the native value unchanged instead of converting a failure code into an exception.
	/// It returns a pointer of the same type it receives.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CTemporaryResourceOverride* bvv(CTemporaryResourceOverride* p0);

	/// <summary>
	/// Same module-internal binding as the previous declaration and takes the same pointer type,
	/// but returns nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bvw(CTemporaryResourceOverride* p0);

	/// <summary>
	/// ThisCall on a CAseCTable object; the pointer must stay valid for the whole call.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bvx(CAseCTable* p0);

	/// <summary>
	/// Cdecl with an untyped pointer; unlike new, delete is not a C# keyword, so it needs no @
	/// prefix.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void delete(void* p0);

	/// <summary>
	/// The first of several ThisCall declarations on CAsePath objects in this class; all require a
	/// live CAsePath as p0.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bvy(CAsePath* p0);

	/// <summary>
	/// Takes an EAseClassId by value and returns EAsiBoolean; both are enums, so their widths must
	/// match the native enums for arguments and result to line up.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean bvz(CAsePath* p0, EAseClassId p1);

	/// <summary>
	/// ThisCall on a CAseLLink object with no result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwa(CAseLLink* p0);

	/// <summary>
	/// Cdecl with one untyped pointer and no result, the same shape as the earlier untyped-pointer
	/// import.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwb(void* p0);

	/// <summary>
	/// Bound inside this module (no DllImport) and PreserveSig, taking a CAsiFile pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bwc(CAsiFile* p0);

	/// <summary>
	/// ThisCall on a CAseStringPack object; the string-pack accessors further down take the same
	/// object type.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwd(CAseStringPack* p0);

	/// <summary>
	/// Raises MFC's memory exception and never returns normally, so statements after a call to it
	/// only run if native code catches the exception.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void AfxThrowMemoryException();

	/// <summary>
	/// Takes no arguments and returns nothing, so its only effect is on state held by the native
	/// side.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void AdUiSaveDockingToolPositions();

	/// <summary>
	/// The first of three module-internal declarations on CConQueryInfo; this one returns a pointer
	/// of the same type it receives.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CConQueryInfo* bwe(CConQueryInfo* p0);

	/// <summary>
	/// Returns a CAseQuery pointer from a CConQueryInfo object; the returned object's lifetime is
	/// governed by native code.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CAseQuery* bwf(CConQueryInfo* p0);

	/// <summary>
	/// Takes two CConQueryInfo pointers; the first is the object the call runs on, the second an
	/// ordinary argument.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bwg(CConQueryInfo* p0, CConQueryInfo* p1);

	/// <summary>
	/// Same signature as new: a 32-bit unsigned argument and an untyped pointer result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void* bwh(uint p0);

	/// <summary>
	/// ThisCall on a CAseDbRow object; the row declarations further down take the same type.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwi(CAseDbRow* p0);

	/// <summary>
	/// Two overloads share this name; this one takes a second CAsiUcStr by pointer and returns a
	/// CAsiUcStr pointer, while the single-argument form appears near the end of the class.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiUcStr* bwj(CAsiUcStr* p0, CAsiUcStr* p1);

	/// <summary>
	/// ThisCall on a CAsiUcStr with no result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwk(CAsiUcStr* p0);

	/// <summary>
	/// Returns a pointer to UTF-16 text owned by native memory; read it with new string(char*),
	/// which stops at the first null, before the native object changes or is released.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* bwl(ag* p0);

	/// <summary>
	/// Like the previous declaration but with an int argument; the returned text pointer follows
	/// the same ownership rule.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* bwm(ag* p0, int p1);

	/// <summary>
	/// Returns an int read from the ag object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bwn(ag* p0);

	/// <summary>
	/// Passes an int to the ag object and returns nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwo(ag* p0, int p1);

	/// <summary>
	/// Third overload of the earlier name; C# char is 16 bits, matching a Windows wchar_t, so p1
	/// must point to null-terminated UTF-16 text.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ae* bvp(ae* p0, char* p1);

	/// <summary>
	/// Two overloads share this name: this one takes wide text, the later one another ae pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ae* bwp(ae* p0, char* p1);

	/// <summary>
	/// ThisCall on an AcRxObject, returning an AcRxObject pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AcRxObject* bwq(AcRxObject* p0);

	/// <summary>
	/// This and the other __Cxx imports in this class (DetectRethrow, Register and Unregister
	/// ExceptionObject, ExceptionFilter) are the C++ runtime's hooks for handling native C++
	/// exceptions. Register and unregister calls are expected to come in matching pairs around a
	/// handler.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern int __CxxQueryExceptionSize();

	/// <summary>
	/// Takes an untyped pointer to exception data and returns an int flag.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int __CxxDetectRethrow(void* p0);

	/// <summary>
	/// Raises MFC's invalid-argument exception; like the other Afx throw functions it does not
	/// return normally.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void AfxThrowInvalidArgException();

	/// <summary>
	/// HWND__ is the opaque struct behind a window handle, so HWND__* carries an HWND. StdCall here
	/// means p0 is an ordinary argument, not an object pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CWnd* bws(HWND__* p0);

	/// <summary>
	/// Takes a CWnd as the object and returns a CFrameWnd pointer; the result may be null, so
	/// callers check it before use.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CFrameWnd* bwt(CWnd* p0);

	/// <summary>
	/// Passes wide text to a CWnd object; the text must be null-terminated UTF-16.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bwu(CWnd* p0, char* p1);

	/// <summary>
	/// Seven arguments after the object: a second CWnd pointer, four ints and a uint, passed left
	/// to right exactly as declared.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bwv(CWnd* p0, CWnd* p1, int p2, int p3, int p4, int p5, uint p6);

	/// <summary>
	/// Takes one int after the CWnd object and returns an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bww(CWnd* p0, int p1);

	/// <summary>
	/// Cdecl with two wide-string arguments and an int; strings must be null-terminated UTF-16.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acedHelp(char* p0, char* p1, int p2);

	/// <summary>
	/// Queues the message and returns at once without waiting for it to be handled. A nonzero
	/// result means the post succeeded; the uint wParam and int lParam are 32-bit, which matches
	/// the window-message parameters only in a 32-bit process.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int PostMessageW(HWND__* p0, uint p1, uint p2, int p3);

	/// <summary>
	/// MarshalAs U1 reads the result as a one-byte native bool; without it the runtime would expect
	/// a four-byte BOOL and pick up three stray bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool bwx(AcRxClass* p0, AcRxClass* p1);

	/// <summary>
	/// Returns a short whose high bit is set while the key is down, so a negative result means
	/// pressed; the low bit reports toggle state, so 1 means toggled on but not held.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern short GetKeyState(int p0);

	/// <summary>
	/// Returns a null handle when the window has no parent or owner.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe HWND__* GetParent(HWND__* p0);

	/// <summary>
	/// Cdecl with no arguments, returning an AcRxClass pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AcRxClass* bwy();

	/// <summary>
	/// The first of many ThisCall declarations on CAdUiDockControlBar; each needs a live
	/// control-bar object as p0.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAdUiDockControlBar* bwz(CAdUiDockControlBar* p0, int p1);

	/// <summary>
	/// Eight arguments after the object: two wide strings, a style-sized uint, a rectangle pointer,
	/// a parent CWnd, a uint and a create-context pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bxa(CAdUiDockControlBar* p0, char* p1, char* p2, uint p3, tagRECT* p4, CWnd* p5, uint p6, CCreateContext* p7);

	/// <summary>
	/// Passes a uint to the control-bar object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxb(CAdUiDockControlBar* p0, uint p1);

	/// <summary>
	/// Returns an int from the control-bar object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bxc(CAdUiDockControlBar* p0);

	/// <summary>
	/// The rectangle is passed by pointer, so the native side can read or fill it in place.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxd(CAdUiDockControlBar* p0, uint p1, CRect* p2);

	/// <summary>
	/// Passes a GUID by pointer; the _GUID struct must keep its 16-byte native layout.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxe(CAdUiDockControlBar* p0, _GUID* p1);

	/// <summary>
	/// This and the next two declarations take only the control-bar object and return nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxf(CAdUiDockControlBar* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxg(CAdUiDockControlBar* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxh(CAdUiDockControlBar* p0);

	/// <summary>
	/// CPoint is passed by value, so its managed layout must match the native struct byte for byte
	/// or the following arguments shift.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxi(CAdUiDockControlBar* p0, CWnd* p1, CPoint p2);

	/// <summary>
	/// Takes a create-struct pointer after the object and returns an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bxj(CAdUiDockControlBar* p0, tagCREATESTRUCTW* p1);

	/// <summary>
	/// Another one-byte bool return; U1 keeps the result to the single byte the native side writes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool bxk(CAdUiDockControlBar* p0);

	/// <summary>
	/// StdCall with no arguments, returning an MFC CRuntimeClass pointer; several other
	/// parameterless declarations in this class share this shape.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CRuntimeClass* bxl();

	/// <summary>
	/// Loads a cursor resource; with a null instance handle it loads a system cursor instead of one
	/// from a module.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe HICON__* LoadCursorW(HINSTANCE__* p0, char* p1);

	/// <summary>
	/// Returns the host's document manager pointer; no argument is needed because the manager is
	/// process-wide.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AcApDocManager* acDocManagerPtr();

	/// <summary>
	/// Writes the number of entities in the selection set named by p0 into p1; a selection name is
	/// passed as a pointer to its two ints.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int acedSSLength(int* p0, int* p1);

	/// <summary>
	/// Returns an int from an AcDbLongTransaction object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bxm(AcDbLongTransaction* p0);

	/// <summary>
	/// Returns the host's main MDI frame window as an MFC CMDIFrameWnd pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CMDIFrameWnd* acedGetAcadFrame();

	/// <summary>
	/// Returns MFC's module state for the calling module; resource lookups depend on which module
	/// state is current.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

	/// <summary>
	/// Counterpart to __CxxRegisterExceptionObject; passing the same data block registered earlier
	/// removes it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

	/// <summary>
	/// Takes an EAseDoNameCode enum after the path object and returns native wide text.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* bxn(CAsePath* p0, EAseDoNameCode p1);

	/// <summary>
	/// Compares with an object using two name codes and returns an EAseCmp enum rather than an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAseCmp bxo(CAsePath* p0, CAseObj* p1, EAseDoNameCode p2, EAseDoNameCode p3);

	/// <summary>
	/// StdCall with no arguments, returning a CRuntimeClass pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CRuntimeClass* bxp();

	/// <summary>
	/// Takes an object and a runtime class, returning an int where nonzero signals a match.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int bxq(CObject* p0, CRuntimeClass* p1);

	/// <summary>
	/// Cdecl with three untyped pointers and an int; it takes part in deciding whether a handler
	/// accepts a native exception.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

	/// <summary>
	/// Grows the rectangle by dx on left and right and dy on top and bottom, shrinking it for
	/// negative values: (10,10,20,20) inflated by 2 and 3 becomes (8,7,22,23).
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int InflateRect(tagRECT* p0, int p1, int p2);

	/// <summary>
	/// This and the next declaration are module-internal and take only a CAseAcadMenu pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bxr(CAseAcadMenu* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bxs(CAseAcadMenu* p0);

	/// <summary>
	/// Loads an icon resource; with a null instance handle it loads a predefined system icon.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HICON__* LoadIconW(HINSTANCE__* p0, char* p1);

	/// <summary>
	/// Releases a selection set; every set created by acedSSGet or acedSSAdd needs one call, after
	/// which its name is no longer valid.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int acedSSFree(int* p0);

	/// <summary>
	/// Fills two result-buffer chains; any chain returned has to be released with acutRelRb.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int acedSSGetFirst(resbuf** p0, resbuf** p1);

	/// <summary>
	/// Returns the host's long-transaction manager; it takes no arguments because the manager is
	/// process-wide.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AcApLongTransactionManager* acapLongTransactionManagerPtr();

	/// <summary>
	/// Returns an AcDbDatabase pointer from a CAseCSys object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AcDbDatabase* bxt(CAseCSys* p0);

	/// <summary>
	/// This and the next declaration take the same two pointer types and differ only by native
	/// entry, so swapping them changes behavior without any compile error.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void bxu(CAseCSys* p0, CAseObjReactor* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxv(CAseCSys* p0, CAseObjReactor* p1);

	/// <summary>
	/// Shows an MFC message box; p1 carries the style flags and p2 a help context, and the result
	/// is the identifier of the chosen button.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int AfxMessageBox(char* p0, uint p1, uint p2);

	/// <summary>
	/// Passes a document and an int to a frame window.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxw(CFrameWnd* p0, CDocument* p1, int p2);

	/// <summary>
	/// Passes a control bar and two ints to a frame window.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxx(CFrameWnd* p0, CControlBar* p1, int p2, int p3);

	/// <summary>
	/// Registers a native exception object with the runtime; must be matched by
	/// __CxxUnregisterExceptionObject.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

	/// <summary>
	/// Passes a document template to the MFC application object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bxy(CWinApp* p0, CDocTemplate* p1);

	/// <summary>
	/// Takes the template object plus a resource identifier and three runtime classes, and returns
	/// a pointer of the template type.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CSingleDocTemplate* bxz(CSingleDocTemplate* p0, uint p1, CRuntimeClass* p2, CRuntimeClass* p3, CRuntimeClass* p4);

	/// <summary>
	/// Returns nonzero only while the handle names an existing window; a destroyed window's handle
	/// yields zero.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int IsWindow(HWND__* p0);

	/// <summary>
	/// Returns nonzero only if the window and all its parents have the visible style.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int IsWindowVisible(HWND__* p0);

	/// <summary>
	/// First of three ThisCall declarations on CControlBar.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bya(CControlBar* p0);

	/// <summary>
	/// Passes a message structure pointer to the control bar and returns an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int byb(CControlBar* p0, tagMSG* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void byc(CControlBar* p0);

	/// <summary>
	/// This and the next declaration take only a command-target object and return nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void byd(CCmdTarget* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bye(CCmdTarget* p0);

	/// <summary>
	/// Releases a whole linked result-buffer chain starting at p0; the chain must not be read
	/// afterwards.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acutRelRb(resbuf* p0);

	/// <summary>
	/// Registers or reuses an MFC window class for the given style, cursor, brush and icon and
	/// returns its name as wide text.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* AfxRegisterWndClass(uint p0, HICON__* p1, HBRUSH__* p2, HICON__* p3);

	/// <summary>
	/// Returns the host's system registry dictionary, shared by the whole process.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe AcRxDictionary* acrxSysRegistry();

	/// <summary>
	/// Cdecl with no arguments, returning a CAseCSys pointer used by the CAseCSys declarations in
	/// this class.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseCSys* getAseCSys();

	/// <summary>
	/// Second overload of the earlier name; it takes another ae pointer instead of wide text.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ae* bwp(ae* p0, ae* p1);

	/// <summary>
	/// Passes a 32-bit unsigned value to an ae object and returns an int.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int byf(ae* p0, uint p1);

	/// <summary>
	/// Takes an ATL string-manager pointer, such as the one AfxGetStringManager returns, and
	/// returns an ag pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ag* byg(ag* p0, IAtlStringMgr* p1);

	/// <summary>
	/// Takes only an ag pointer and returns nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void byh(ag* p0);

	/// <summary>
	/// Converts the point in place from client to screen coordinates; it returns nonzero on
	/// success.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int ClientToScreen(HWND__* p0, tagPOINT* p1);

	/// <summary>
	/// Passes a buffer pointer and a 32-bit size to an archive and returns a uint; the buffer must
	/// hold at least p2 bytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint byi(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// Same buffer and size shape as the previous declaration but with no result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void byj(CArchive* p0, void* p1, uint p2);

	/// <summary>
	/// Returns a uint from an archive object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint byk(CArchive* p0);

	/// <summary>
	/// Passes a uint to an archive object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void byl(CArchive* p0, uint p1);

	/// <summary>
	/// Takes only a CAcUiDialog pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bym(CAcUiDialog* p0);

	/// <summary>
	/// Returns a CWnd pointer from a CWnd object; it may be null.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CWnd* byn(CWnd* p0);

	/// <summary>
	/// Searches MFC's resource chain for the named resource of the given type and returns the
	/// module that holds it, or null if none does.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe HINSTANCE__* AfxFindResourceHandle(char* p0, char* p1);

	/// <summary>
	/// Returns the same message number for the same string throughout the session, so separate
	/// windows agree on it; the number lies in the range reserved for registered messages.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint RegisterWindowMessageW(char* p0);

	/// <summary>
	/// With index -1 and null output arrays it returns how many icons the file holds; otherwise it
	/// returns how many icons it extracted, and each extracted icon must later be destroyed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint ExtractIconExW(char* p0, int p1, HICON__** p2, HICON__** p3, uint p4);

	/// <summary>
	/// First of three ThisCall declarations on CMenu.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int byo(CMenu* p0);

	/// <summary>
	/// StdCall wrapping a menu handle in a CMenu pointer; p0 is an ordinary argument here.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CMenu* byp(HMENU__* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int byq(CMenu* p0, HMENU__* p1);

	/// <summary>
	/// Passes flags, two ints, an owner window and a rectangle to a menu object and returns an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int byr(CMenu* p0, uint p1, int p2, int p3, CWnd* p4, tagRECT* p5);

	/// <summary>
	/// Passes an untyped handle to a GDI object wrapper and returns an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bys(CGdiObject* p0, void* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int byt(CGdiObject* p0);

	/// <summary>
	/// Returns the popup at the zero-based position, or null when that item opens no submenu.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HMENU__* GetSubMenu(HMENU__* p0, int p1);

	/// <summary>
	/// Returns a CAsiData pointer from a column object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiData* byu(CAsiColumn* p0);

	/// <summary>
	/// Copies p3 bytes into p0 only if they fit in p1; when p3 is larger it copies nothing and
	/// returns a nonzero error code. Sizes are 32-bit unsigned.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);

	/// <summary>
	/// Returns a pointer of the same find-replace dialog type it receives.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CFindReplaceDialog* byv(CFindReplaceDialog* p0);

	/// <summary>
	/// StdCall taking one int and returning a find-replace dialog pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CFindReplaceDialog* byw(int p0);

	/// <summary>
	/// Creates a font from the structure; the handle must be freed with DeleteObject once it is no
	/// longer selected into any device context.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HFONT__* CreateFontIndirectW(tagLOGFONTW* p0);

	/// <summary>
	/// Module-internal, taking a settings dialog and a parent window and returning the dialog type.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CAseDbConnectSettingsDlg* byx(CAseDbConnectSettingsDlg* p0, CWnd* p1);

	/// <summary>
	/// Frees a GDI object and returns nonzero on success; an object still selected into a device
	/// context must be swapped out first.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int DeleteObject(void* p0);

	/// <summary>
	/// The size is in UTF-16 characters. The result counts characters copied without the
	/// terminator; if the buffer is too small the path is cut and the result equals p2, so a
	/// 10-character buffer reports 10.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint GetModuleFileNameW(HINSTANCE__* p0, char* p1, uint p2);

	/// <summary>
	/// Returns an int from a base dialog object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int byy(CAdUiBaseDialog* p0);

	/// <summary>
	/// Loads a menu resource; the returned handle stays valid until the menu is destroyed.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HMENU__* LoadMenuW(HINSTANCE__* p0, char* p1);

	/// <summary>
	/// Reads a 32-bit value at the given index from the window's data.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int GetWindowLongW(HWND__* p0, int p1);

	/// <summary>
	/// Module-internal, taking a CConBuddyEdit pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void byz(CConBuddyEdit* p0);

	/// <summary>
	/// Returns the item's previous enabled state, or -1 if the item does not exist.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int EnableMenuItem(HMENU__* p0, uint p1, uint p2);

	/// <summary>
	/// Returns the previous 32-bit value at that index, so a caller can restore it later.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SetWindowLongW(HWND__* p0, int p1, int p2);

	/// <summary>
	/// Module-internal, taking a CConSpinButtonCtrl pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bza(CConSpinButtonCtrl* p0);

	/// <summary>
	/// Raises MFC's archive exception with a cause code and a file name; it does not return
	/// normally.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void AfxThrowArchiveException(int p0, char* p1);

	/// <summary>
	/// With a null buffer it returns the bytes needed for the object's description; otherwise it
	/// copies up to p1 bytes into p2.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int GetObjectW(void* p0, int p1, void* p2);

	/// <summary>
	/// This and the next declaration take a single control pointer and return nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzb(CAcUiComboBox* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzc(CButton* p0);

	/// <summary>
	/// Sets the default menu item by identifier or position, as p2 selects.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int SetMenuDefaultItem(HMENU__* p0, uint p1, uint p2);

	/// <summary>
	/// Returns MFC's string manager for use with string objects that need one.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe IAtlStringMgr* AfxGetStringManager();

	/// <summary>
	/// Sends the message and waits until the target window has handled it, then returns that
	/// window's result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int SendMessageW(HWND__* p0, uint p1, uint p2, int p3);

	/// <summary>
	/// Sets the window's text from null-terminated UTF-16 and returns nonzero on success.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int SetWindowTextW(HWND__* p0, char* p1);

	/// <summary>
	/// Returns the item's previous check state, or 0xFFFFFFFF (-1 as uint) if the item does not
	/// exist.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe uint CheckMenuItem(HMENU__* p0, uint p1, uint p2);

	/// <summary>
	/// Returns nonzero only when the user confirms the dialog; the chosen font is then in the
	/// structure p0 points to.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int ChooseFontW(tagCHOOSEFONTW* p0);

	/// <summary>
	/// Module-internal with a one-byte bool result; further declarations on the same settings type
	/// appear later with bool and int results.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool bzd(CAseDbConnectSettings* p0);

	/// <summary>
	/// MarshalAs U2 reads the result as a 16-bit UTF-16 code unit, matching a native wchar_t.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U2)]
	internal static extern unsafe char bze(ag* p0, int p1);

	/// <summary>
	/// One-byte bool result from an ag object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool bzf(ag* p0);

	/// <summary>
	/// Two overloads share this name: this one takes an ag pointer, the next wide text.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ae* bzg(ae* p0, ag* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ae* bzg(ae* p0, char* p1);

	/// <summary>
	/// Takes a second ae pointer and two ints after the object and returns an ae pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ae* bzh(ae* p0, ae* p1, int p2, int p3);

	/// <summary>
	/// Returns a CWnd pointer from a CWnd object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CWnd* bzi(CWnd* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzj(CWnd* p0);

	/// <summary>
	/// Passes a view, an int and a CObject pointer to a document object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzk(CDocument* p0, CView* p1, int p2, CObject* p3);

	/// <summary>
	/// Module-internal pair on CAsiExceptionHandler: this one returns the handler type, the next
	/// returns nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CAsiExceptionHandler* bzl(CAsiExceptionHandler* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void bzm(CAsiExceptionHandler* p0);

	/// <summary>
	/// Takes no arguments and returns nothing; its effect is on the host's command line.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void acedPostCommandPrompt();

	/// <summary>
	/// Fills text metrics for the font selected into the device context and returns nonzero on
	/// success.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int GetTextMetricsW(HDC__* p0, tagTEXTMETRICW* p1);

	/// <summary>
	/// Returns an untyped handle from a GDI object wrapper.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* bzn(CGdiObject* p0);

	/// <summary>
	/// Declared StdCall, not ThisCall, so the archive pointer travels on the stack like the other
	/// arguments rather than as an object pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void bzo(CArchive* p0, ae* p1, int p2);

	/// <summary>
	/// This and the next declarations on CAsiColumn and CAsiIdent return pointers owned by native
	/// objects; they stay valid only while those objects live.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiIdent* bzp(CAsiColumn* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiData* bzq(CAsiColumn* p0);

	/// <summary>
	/// Returns a uint from a column object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint bzr(CAsiColumn* p0);

	/// <summary>
	/// Takes a second identifier and returns an identifier pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiIdent* bzs(CAsiIdent* p0, CAsiIdent* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzt(CAsiIdent* p0);

	/// <summary>
	/// Returns a CAsiUcStr pointer from an identifier object.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAsiUcStr* bzu(CAsiIdent* p0);

	/// <summary>
	/// Returns the capability selected by the int index for the given device context.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int GetDeviceCaps(HDC__* p0, int p1);

	/// <summary>
	/// This pair of string-array declarations returns the array type, then takes it with no result;
	/// the two dword-array declarations after them repeat the pattern.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CStringArray* bzv(CStringArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzw(CStringArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CDWordArray* bzx(CDWordArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void bzy(CDWordArray* p0);

	/// <summary>
	/// Reads the calling thread's last Win32 error. Because the other imports set SetLastError, the
	/// runtime also saves the error after each of them, and Marshal.GetLastWin32Error returns that
	/// saved value.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern uint GetLastError();

	/// <summary>
	/// Returns the object previously selected into the device context; restore it before releasing
	/// the context or deleting the new object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void* SelectObject(HDC__* p0, void* p1);

	/// <summary>
	/// Every context obtained here must be given back with ReleaseDC using the same window handle.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HDC__* GetDC(HWND__* p0);

	/// <summary>
	/// Passing 0 as p5 returns the number of UTF-16 characters needed; passing -1 as p3 treats the
	/// input as null-terminated and counts the terminator, so "abc" needs 4.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

	/// <summary>
	/// Resizes a zero-initialized block to p1 elements of p2 bytes, zeroing any added bytes; on
	/// failure it returns null and leaves the old block allocated.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void* _recalloc(void* p0, uint p1, uint p2);

	/// <summary>
	/// Passes a view to a preview view and returns an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int bzz(CPreviewView* p0, CView* p1);

	/// <summary>
	/// Three module-internal accessors on CAsiException take the same int index and return a uint,
	/// a CAsiUcStr pointer and an 8-bit string respectively.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe uint caa(CAsiException* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CAsiUcStr* cab(CAsiException* p0, int p1);

	/// <summary>
	/// sbyte* marks narrow 8-bit text, unlike the UTF-16 char* used elsewhere, so it needs new
	/// string(sbyte*) with the right encoding.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe sbyte* cac(CAsiException* p0, int p1);

	/// <summary>
	/// Converts p2 points in place from device to logical units using the context's current
	/// mapping.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int DPtoLP(HDC__* p0, tagPOINT* p1, int p2);

	/// <summary>
	/// Returns 1 if the context was released; it must pair with the GetDC call that produced it.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ReleaseDC(HWND__* p0, HDC__* p1);

	/// <summary>
	/// Module-internal with a one-byte bool result on a CConRecordset.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cad(CConRecordset* p0);

	/// <summary>
	/// The first of several ThisCall declarations on CView; the print-related ones pass a device
	/// context and print-info pointer after the view.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CView* cae(CView* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int caf(CView* p0, CPrintInfo* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cag(CView* p0, CDC* p1, CPrintInfo* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cah(CView* p0, CDC* p1, CPrintInfo* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cai(CView* p0, CDC* p1, CPrintInfo* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void caj(CView* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cak(CView* p0);

	/// <summary>
	/// Returns a view pointer from a frame; it may be null.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CView* cal(CFrameWnd* p0);

	/// <summary>
	/// Passes a view and an int to a frame window.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cam(CFrameWnd* p0, CView* p1, int p2);

	/// <summary>
	/// Loads a bitmap resource; the handle must eventually be freed with DeleteObject.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe HBITMAP__* LoadBitmapW(HINSTANCE__* p0, char* p1);

	/// <summary>
	/// Allocates p0 elements of p1 bytes each, all set to zero, or returns null; the block must be
	/// released with free.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* calloc(uint p0, uint p1);

	/// <summary>
	/// Releases a block from calloc or _recalloc; passing null does nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void free(void* p0);

	/// <summary>
	/// Sends a paint message straight to the window if its update region is not empty.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int UpdateWindow(HWND__* p0);

	/// <summary>
	/// Returns the byte length of narrow text without the terminator, and returns 0 for a null
	/// pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int lstrlenA(sbyte* p0);

	/// <summary>
	/// Takes a runtime class as the object and returns a new CObject pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CObject* can(CRuntimeClass* p0);

	/// <summary>
	/// Returns a pointer of the print-preview-state type it receives.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CPrintPreviewState* cao(CPrintPreviewState* p0);

	/// <summary>
	/// Single-argument overload of the name declared earlier with two CAsiUcStr pointers.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiUcStr* bwj(CAsiUcStr* p0);

	/// <summary>
	/// Returns UTF-16 text owned by the CAsiUcStr object; copy it before the object changes.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* cap(CAsiUcStr* p0);

	/// <summary>
	/// Cdecl with one untyped pointer and no result.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void caq(void* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CRuntimeClass* car();

	/// <summary>
	/// Takes only a CWinFormsView pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cas(CWinFormsView* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cat(ag* p0);

	/// <summary>
	/// Passes wide text to an ae object and returns an int.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cau(ae* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ae* cav(ae* p0);

	/// <summary>
	/// Converts a two-int entity name into an object identifier written to p0; the result is an
	/// ErrorStatus enum.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ErrorStatus acdbGetObjectId(AcDbObjectId* p0, int* p1);

	/// <summary>
	/// Returns the previously active window, or null if there was none.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe HWND__* SetActiveWindow(HWND__* p0);

	/// <summary>
	/// The CAsiRow declarations take the row as object; the index-taking ones expect a value the
	/// row accepts.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAsiRow* caw(CAsiRow* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cax(CAsiRow* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cay(CAsiRow* p0);

	/// <summary>
	/// Returns a column pointer for an int index from a row; it is owned by the row.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiColumn* caz(CAsiRow* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiObject* cba(CAsiRow* p0);

	/// <summary>
	/// Two accessors on a label definition return a string pack and label properties owned by that
	/// definition.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseStringPack* cbb(CAseLLabelDef* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseLabelProps* cbc(CAseLLabelDef* p0);

	/// <summary>
	/// The CAseDEntSel declarations begin here; this one returns the same type and takes a CAseObj.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseDEntSel* cbd(CAseDEntSel* p0, CAseObj* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cbe(CAseDEntSel* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cbf(CAseDEntSel* p0, CAseDEntSel* p1);

	/// <summary>
	/// The int pointer receives a value written by native code, so it must point at writable
	/// storage.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cbg(CAseDEntSel* p0, int p1, int* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int cbh(CAseDEntSel* p0);

	/// <summary>
	/// Module-internal, taking a path, an ae pointer and a host document.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int StartNewLabelTemplate(CAsePath* p0, ae* p1, AcApDocument* p2);

	/// <summary>
	/// Module-internal group on CConQueryExecutor: this one returns the executor type, the next
	/// returns nothing.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe CConQueryExecutor* cbi(CConQueryExecutor* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void cbj(CConQueryExecutor* p0);

	/// <summary>
	/// Each bool parameter and the result are marshaled as one native byte through U1, so a
	/// four-byte BOOL on the native side would misread them.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cbk(CConQueryExecutor* p0, CAsePath* p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, CAseLLinkSel* p4, [MarshalAs(UnmanagedType.U1)] bool p5);

	/// <summary>
	/// Passes an eQueryInfoState enum by value to the executor.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void cbl(CConQueryExecutor* p0, eQueryInfoState p1);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void cbm(CConQueryExecutor* p0, CWnd* p1);

	/// <summary>
	/// Returns the key type from a key object and a CAseObj.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseLKey* cbn(CAseLKey* p0, CAseObj* p1);

	/// <summary>
	/// Takes a table and a record after the key and returns EAsiBoolean.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean cbo(CAseLKey* p0, CAseLTable* p1, CAseDRecord* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseDEntSel* cbp(CAseLKey* p0);

	/// <summary>
	/// The short parameter is 16 bits; larger values must be narrowed by the caller before the
	/// call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseLKey* cbq(CAseLTable* p0, CAseLKey* p1, short p2);

	/// <summary>
	/// Two overloads share this name, one taking a second column and one taking none; both return a
	/// column pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAsiColumn* cbr(CAsiColumn* p0, CAsiColumn* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsiColumn* cbr(CAsiColumn* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cbs(CAsiColumn* p0);

	/// <summary>
	/// Takes a second column and returns a column pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAsiColumn* cbt(CAsiColumn* p0, CAsiColumn* p1);

	/// <summary>
	/// This and the next declaration each take and return a CAseObj pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseObj* cbu(CAseObj* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseObj* cbv(CAseObj* p0);

	/// <summary>
	/// p0 is an optional base point and may be null; p2 receives three doubles for the picked
	/// point, and the int result reports whether a point was entered.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int acedGetPoint(double* p0, char* p1, double* p2);

	/// <summary>
	/// Adds an entity to a selection set, creating one when p1 is null; the resulting set in p2
	/// needs its own acedSSFree.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acedSSAdd(int* p0, int* p1, int* p2);

	/// <summary>
	/// The four array declarations from here take an index, or an index plus a value, after the
	/// array object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cbw(CStringArray* p0, int p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cbx(CStringArray* p0, int p1, char* p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cby(CDWordArray* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cbz(CDWordArray* p0, int p1, uint p2);

	/// <summary>
	/// Takes wide text and a host document and returns a label-definition pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseLLabelDef* aseUpiLabelDsc(char* p0, AcApDocument* p1);

	/// <summary>
	/// Takes a path, a short and a list after a CAseLSys and returns a table pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseLTable* cca(CAseLSys* p0, CAsePath* p1, short p2, CAseList* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccb(CAseLSys* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccc(CAseLSys* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccd(CAseLSys* p0);

	/// <summary>
	/// Takes an EAseLinkInfo enum and returns an AseLinkInfo pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AseLinkInfo* cce(CAseLSys* p0, EAseLinkInfo p1);

	/// <summary>
	/// AcDbObjectId is passed by value, so its managed layout must match the native struct.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean ccf(CAseLSys* p0, AcDbObjectId p1);

	/// <summary>
	/// Returns the host's application-services object, shared across the process.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe AcDbHostApplicationServices* acdbHostApplicationServices();

	/// <summary>
	/// The CAseLLink declarations from here each return EAsiBoolean apart from this first one,
	/// which returns the link type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseLLink* ccg(CAseLLink* p0, CAseObj* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean cch(CAseLLink* p0, EAseLinkType p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean cci(CAseLLink* p0, CAseLKey* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean ccj(CAseLLink* p0, int* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean cck(CAseLLink* p0, AcDbObjectId p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean ccl(CAseLLink* p0, AcDbObjectId p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccm(CAseLLink* p0, CAseLLabelDef* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccn(CAseLLink* p0);

	/// <summary>
	/// Sets keywords and input flags for the next user-input call only; each later input call needs
	/// a fresh call here.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int acedInitGet(int p0, char* p1);

	/// <summary>
	/// Takes wide text and a host document and returns a table pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseLTable* aseUpiLpnDsc(char* p0, AcApDocument* p1);

	/// <summary>
	/// ThisCall on an MFC exception object with no result.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cco(CException* p0);

	/// <summary>
	/// Module-internal; both the bool argument and the result are one native byte.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool DBCSUCCESS([MarshalAs(UnmanagedType.U1)] bool p0);

	/// <summary>
	/// Converts a color index into a packed RGB value.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint acedGetRGB(int p0);

	/// <summary>
	/// With a null mode string it prompts the user; p4 receives the new set's two-int name, which
	/// must later be released with acedSSFree.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acedSSGet(char* p0, void* p1, void* p2, resbuf* p3, int* p4);

	/// <summary>
	/// The CAseStringPack declarations from here take an index or text after the pack object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseStringPack* ccp(CAseStringPack* p0, CAseObj* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccq(CAseStringPack* p0, int p1, char* p2);

	/// <summary>
	/// Returns UTF-16 text for an index; it remains owned by the string pack.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* ccr(CAseStringPack* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ccs(CAseStringPack* p0);

	/// <summary>
	/// Module-internal, taking two ints and returning a one-byte bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern bool DBC_INTEGER_RESULT(int p0, int p1);

	/// <summary>
	/// Takes a row and a key, plus an int in this variant, after a CAseCSys.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean cct(CAseCSys* p0, CAseDbRow* p1, CAseLKey* p2, int p3);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean ccu(CAseCSys* p0, CAseDbRow* p1, CAseLKey* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccv(CAseCSys* p0, AcDbDatabase* p1);

	/// <summary>
	/// Five 16-bit unsigned values and one double follow the timestamp object, in that order; a
	/// value above 65535 cannot be passed.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean ccw(CAsiTimeStamp* p0, ushort p1, ushort p2, ushort p3, ushort p4, ushort p5, double p6);

	/// <summary>
	/// This and setAsePassive take no arguments and return nothing, so their effects are only on
	/// native state.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void setAseActive();

	/// <summary>
	/// The CAseLLinkSel declarations take the selection object first; the next one passes a
	/// one-byte bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseLLinkSel* ccx(CAseLLinkSel* p0, CAseObj* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe EAsiBoolean ccy(CAseLLinkSel* p0, af* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseLKey* ccz(CAseLLinkSel* p0, int p1);

	/// <summary>
	/// Takes a path and a second selection after the first and returns an int.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cda(CAseLLinkSel* p0, CAsePath* p1, CAseLLinkSel* p2);

	/// <summary>
	/// Returns milliseconds since system start in 32 bits, wrapping after about 49.7 days; take
	/// elapsed time with unsigned subtraction, so a start of 4294967000 and a later 200 give 496.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern uint GetTickCount();

	/// <summary>
	/// Sets the host's pickfirst and grip selections from two selection-set names; either may be
	/// null.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acedSSSetFirst(int* p0, int* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void setAsePassive();

	/// <summary>
	/// Module-internal, taking a path, a CAsiUcStr and a host document.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int StartNewLinkTemplate(CAsePath* p0, CAsiUcStr* p1, AcApDocument* p2);

	/// <summary>
	/// Module-internal with no arguments, returning an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern int getCMDDIA();

	/// <summary>
	/// Parses leading wide-character digits: "2.5abc" gives 2.5, and text with no number gives 0.0.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe double _wtof(char* p0);

	/// <summary>
	/// Parses a leading integer: "42abc" gives 42, and "abc" gives 0, the same result as "0".
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wtoi(char* p0);

	/// <summary>
	/// Writes the entity name at zero-based index p1 into p2, so a set of length 3 accepts indices
	/// 0, 1 and 2.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int acedSSName(int* p0, int p1, int* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cdb(CAseDSys* p0, AcDbObjectId p1, EAsiBoolean p2);

	/// <summary>
	/// The AcDbObjectId pointer right after the object receives the returned identifier, matching
	/// the x86 convention where a class value is returned through a hidden pointer that is also
	/// returned.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe AcDbObjectId* cdc(CAseDSys* p0, AcDbObjectId* p1, CAseStringPack* p2, double* p3, CAseObj* p4, EAsiBoolean p5);

	/// <summary>
	/// Takes no arguments and returns nothing.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void acedRestoreStatusBar();

	/// <summary>
	/// The CAseDbRow declarations from here take the row first; cde has two overloads, one for a
	/// list and one for a row.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseDbRow* cdd(CAseDbRow* p0, CAseObj* p1, EAsiBoolean p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cde(CAseDbRow* p0, CAseList* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cde(CAseDbRow* p0, CAsiRow* p1);

	/// <summary>
	/// Takes no arguments; it acts on the host's display.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void acedUpdateDisplay();

	/// <summary>
	/// Writes into the caller's wide buffer p1 of p2 characters and returns a text pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* cdf(CAsiUcStr* p0, char* p1, int p2);

	/// <summary>
	/// Like memcpy_s but allows overlapping source and destination; it copies nothing and returns
	/// nonzero when p3 exceeds p1.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int memmove_s(void* p0, uint p1, void* p2, uint p3);

	/// <summary>
	/// Three more module-internal settings accessors with one-byte bool results, then one returning
	/// an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cdg(CAseDbConnectSettings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cdh(CAseDbConnectSettings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cdi(CAseDbConnectSettings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int cdj(CAseDbConnectSettings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cdk(CAseDbConnectSettings* p0);

	/// <summary>
	/// This and the next declaration take an archive, the second with a uint.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cdl(CArchive* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cdm(CArchive* p0, uint p1);

	/// <summary>
	/// StdCall with no arguments returning a runtime class.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CRuntimeClass* cdn();

	/// <summary>
	/// The CDocument declarations from here take the document first.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CDocument* cdo(CDocument* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cdp(CDocument* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int cdq(CDocument* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cdr(CDocument* p0);

	/// <summary>
	/// Decrements the int atomically and returns the new value, so a count of 1 returns 0.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int InterlockedDecrement(int* p0);

	/// <summary>
	/// Increments atomically and returns the new value; the int must stay at a fixed, aligned
	/// address during the call.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int InterlockedIncrement(int* p0);

	/// <summary>
	/// Module-internal; the bool is one byte and the eQueryInfoState enum is passed by value.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int StartLinkSelect(CWnd* p0, [MarshalAs(UnmanagedType.U1)] bool p1, CAseStringPack* p2, AcApDocument* p3, eQueryInfoState p4);

	/// <summary>
	/// Copies the text including its terminator and returns p0; the destination must hold the
	/// source length plus one.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe char* lstrcpyW(char* p0, char* p1);

	/// <summary>
	/// The CWnd declarations from here take the window object first and differ in their arguments.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cds(CWnd* p0, uint p1, uint p2, uint p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cdt(CWnd* p0, ae* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cdu(CWnd* p0, int p1, int p2, int p3, int p4, int p5);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cdv(CWnd* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cdw(CWnd* p0, uint p1, char* p2);

	/// <summary>
	/// Converts the point in place from screen to client coordinates.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ScreenToClient(HWND__* p0, tagPOINT* p1);

	/// <summary>
	/// Module-internal, taking a window and returning an int.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int StartRequery(CWnd* p0);

	/// <summary>
	/// Returns the table type from a table object and a CAseObj.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseCTable* cdx(CAseCTable* p0, CAseObj* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAsePath* cdy(CAsePath* p0, CAseObj* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cdz(CAsePath* p0, CAseObj* p1);

	/// <summary>
	/// Takes a name code, wide text and an EAsiBoolean after the path.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe EAsiBoolean cea(CAsePath* p0, EAseDoNameCode p1, char* p2, EAsiBoolean p3);

	/// <summary>
	/// This and the next declaration share a signature and both return a list pointer; only the
	/// native entry differs.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseList* ceb(CAseLSys* p0, CAsePath* p1, EAseDoNameCode p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CAseList* cec(CAseLSys* p0, CAsePath* p1, EAseDoNameCode p2);

	/// <summary>
	/// This and the next module-internal declaration take a menu, a MENUID enum and a one-byte
	/// bool.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void ced(CAseAcadMenu* p0, CAseAcadMenu.MENUID p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void cee(CAseAcadMenu* p0, CAseAcadMenu.MENUID p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	/// <summary>
	/// Returns an object pointer from a list for an int index.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAseObj* cef(CAseList* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void ceg(CComboBox* p0);

	/// <summary>
	/// A null rectangle marks the whole client area for repainting; p2 nonzero also erases the
	/// background.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int InvalidateRect(HWND__* p0, tagRECT* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CRuntimeClass* ceh();

	/// <summary>
	/// The CFrameWnd declarations from here take the frame first.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CFrameWnd* cei(CFrameWnd* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cej(CFrameWnd* p0, uint p1, ae* p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cek(CFrameWnd* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cel(CFrameWnd* p0, tagCREATESTRUCTW* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cem(CFrameWnd* p0, tagCREATESTRUCTW* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cen(CFrameWnd* p0);

	/// <summary>
	/// Writes the cursor position in screen coordinates and returns nonzero on success.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int GetCursorPos(tagPOINT* p0);

	/// <summary>
	/// The CToolBar declarations from here take the toolbar first.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CToolBar* ceo(CToolBar* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cep(CToolBar* p0, char* p1);

	/// <summary>
	/// Passes an array of uints and its count; the array must hold at least p2 entries.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int ceq(CToolBar* p0, uint* p1, int p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe uint cer(CToolBar* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void ces(CToolBar* p0, int p1, uint p2, uint p3, int p4);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cet(CToolBar* p0);

	/// <summary>
	/// Module-internal, taking a window, a one-byte bool and a path.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int StartQueryNew(CWnd* p0, [MarshalAs(UnmanagedType.U1)] bool p1, CAsePath* p2);

	/// <summary>
	/// Returns the system metric selected by the int index.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern int GetSystemMetrics(int p0);

	/// <summary>
	/// Stock objects belong to the system, so they need no DeleteObject.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* GetStockObject(int p0);

	/// <summary>
	/// Sizes are in UTF-16 characters; the copy always ends with a terminator, so the destination
	/// needs room for the copied characters plus one.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int wcsncpy_s(char* p0, uint p1, char* p2, uint p3);

	/// <summary>
	/// The character parameter is one 16-bit UTF-16 unit.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int ceu(ae* p0, [MarshalAs(UnmanagedType.U2)] char p1, int p2);

	/// <summary>
	/// Parses a leading integer like _wtoi, returning 0 when the text has none.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wtol(char* p0);

	/// <summary>
	/// Module-internal; the delimiter is one UTF-16 unit and the result one native byte.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool ConNextDelimitedToken(ae* p0, ae* p1, [MarshalAs(UnmanagedType.U2)] char p2);

	/// <summary>
	/// Compares at most p2 characters without regard to case and returns 0 when equal, so "ABCx"
	/// and "abcy" match for 3.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int _wcsnicmp(char* p0, char* p1, uint p2);

	/// <summary>
	/// Passes wide text to an ae object and returns an int.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cev(ae* p0, char* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CRuntimeClass* cew();

	/// <summary>
	/// The CAcUiDialog declarations from here take the dialog first; this one also takes a resource
	/// identifier, a parent and a module.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CAcUiDialog* cex(CAcUiDialog* p0, uint p1, CWnd* p2, HINSTANCE__* p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cey(CAcUiDialog* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int cez(CAcUiDialog* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfa(CAcUiDialog* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cfb(CAcUiDialog* p0, CDataExchange* p1);

	/// <summary>
	/// Further CWnd declarations that take the window first with differing int arguments.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CWnd* cfc(CWnd* p0, int p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int cfd(CWnd* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfe(CWnd* p0, int p1, int p2, int p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cff(CWnd* p0, CWnd* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfg(CWnd* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int cfh(CWnd* p0);

	/// <summary>
	/// Posts a quit request to the calling thread's queue with the int as the exit code.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void PostQuitMessage(int p0);

	/// <summary>
	/// Cdecl with a 32-bit unsigned argument returning an untyped pointer.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* cfi(uint p0);

	/// <summary>
	/// Passes a CAsiUcStr to an identifier object.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfj(CAsiIdent* p0, CAsiUcStr* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cfk(CProgressCtrl* p0);

	/// <summary>
	/// The CUIntArray declarations from here follow the same return-type, indexed and no-argument
	/// shapes as the other array types.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe CUIntArray* cfl(CUIntArray* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cfm(CUIntArray* p0, int p1, int p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cfn(CUIntArray* p0, int p1, uint p2);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfo(CUIntArray* p0);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfp(CAdUiBaseDialog* p0, char* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cfq(CComboBox* p0, int p1, ae* p2);

	/// <summary>
	/// Returns nonzero if a message was available; p4 chooses whether it is removed from the queue.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int PeekMessageW(tagMSG* p0, HWND__* p1, uint p2, uint p3, uint p4);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cfr(CAdUiDialog* p0, char* p1);

	/// <summary>
	/// Ties the dialog item with identifier p1 to the control object p2 during data exchange.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void DDX_Control(CDataExchange* p0, int p1, CWnd* p2);

	/// <summary>
	/// Returns UTF-16 text for an int from an ag object.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* cfs(ag* p0, int p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int cft(CAsiUcStr* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CDialogBar* cfu(CDialogBar* p0);

	/// <summary>
	/// StdCall with no arguments returning a runtime class.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CRuntimeClass* cfv();

	/// <summary>
	/// This and the next declaration take a preview view; the first returns the same type.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe CPreviewView* cfw(CPreviewView* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cfx(CPreviewView* p0);

	/// <summary>
	/// One-byte bool result from a layer table record.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cfy(AcDbLayerTableRecord* p0);

	/// <summary>
	/// Returns wide text owned by the class descriptor.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe char* cfz(AcRxClass* p0);

	/// <summary>
	/// Passes a result-buffer chain and an int viewport selector.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acedSetView(resbuf* p0, int p1);

	/// <summary>
	/// Writes the opened entity into p0; an opened entity must be closed before another open for
	/// write can succeed.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ErrorStatus acdbOpenAcDbEntity(AcDbEntity** p0, AcDbObjectId p1, AcDb.OpenMode p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	/// <summary>
	/// This and the next declaration take a symbol-table iterator, the second with two one-byte
	/// bools.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cga(AcDbSymbolTableIterator* p0);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cgb(AcDbSymbolTableIterator* p0, [MarshalAs(UnmanagedType.U1)] bool p1, [MarshalAs(UnmanagedType.U1)] bool p2);

	/// <summary>
	/// Returns the 3D distance between two points, so (0,0,0) and (3,4,0) give 5.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe double acutDistance(double* p0, double* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe AcDbExtents* cgc(AcDbExtents* p0);

	/// <summary>
	/// Fills the result buffer with the named system variable's value.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe int acedGetVar(char* p0, resbuf* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cgd(AcDbHandle* p0, char* p1);

	/// <summary>
	/// Writes a record pointer into p1 using an open mode and a one-byte bool.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ErrorStatus cge(AcDbLayerTableIterator* p0, AcDbLayerTableRecord** p1, AcDb.OpenMode p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe ErrorStatus cgf(AcDbLayerTable* p0, AcDbLayerTableIterator** p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3);

	/// <summary>
	/// Returns the angle in radians from p0 to p1 measured from the X axis, so (0,0) to (0,2) gives
	/// about 1.5708.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe double acutAngle(double* p0, double* p1);

	/// <summary>
	/// Writes a table pointer into p1 for the given open mode and returns an ErrorStatus.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ErrorStatus cgg(AcDbDatabase* p0, AcDbLayerTable** p1, AcDb.OpenMode p2);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe AcDbObjectId* cgh(AcDbDatabase* p0, AcDbObjectId* p1);

	/// <summary>
	/// Writes into p3 the point at distance p2 and angle p1 from p0, so (1,1) with angle π/2 and
	/// distance 3 gives (1,4).
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void acutPolar(double* p0, double p1, double p2, double* p3);

	/// <summary>
	/// The AcDbObject declarations from here take the object first; this one returns an identifier
	/// through a pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe AcDbObjectId* cgi(AcDbObject* p0, AcDbObjectId* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe void cgj(AcDbObject* p0, AcDbHandle* p1);

	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe ErrorStatus cgk(AcDbObject* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cgl(CAseDbConnectSettings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	[return: MarshalAs(UnmanagedType.U1)]
	internal static extern unsafe bool cgm(CAseDbConnectSettings* p0);

	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe int cgn(CAseDbConnectSettings* p0);

	/// <summary>
	/// Module-internal with no arguments, returning an untyped pointer.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern unsafe void* _getFiberPtrId();

	/// <summary>
	/// Reports a runtime error code and ends the process, so it does not return.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void _amsg_exit(int p0);

	/// <summary>
	/// Module-internal; it sets up the stack-protection cookie and must run before any code that
	/// checks it.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
	internal static extern void __security_init_cookie();

	/// <summary>
	/// Suspends the thread for p0 milliseconds; 0 only gives up the rest of the time slice.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void Sleep(uint p0);

	/// <summary>
	/// Runs exit-time cleanup without ending the process.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void _cexit();

	/// <summary>
	/// Ends the process and does not return.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern void terminate();

	/// <summary>
	/// Takes exception pointers and returns a filter decision for unwinding.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

	/// <summary>
	/// Returns a facet pointer from a facet object.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe std.locale.facet* cgo(std.locale.facet* p0);

	/// <summary>
	/// Raises a native C++ exception from the object at p0 described by p1; it does not return.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.StdCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

	/// <summary>
	/// This and the next declaration are Cdecl with one int and no result.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void cgp(int p0);

	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern void cgq(int p0);

	/// <summary>
	/// Takes a second exception and returns the exception type, followed by a single-object
	/// declaration on the same type.
	/// </summary>
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	internal static extern unsafe std.exception* cgr(std.exception* p0, std.exception* p1);

	[DllImport("", CallingConvention = CallingConvention.ThisCall, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void cgs(std.exception* p0);

	/// <summary>
	/// Copies p2 bytes and returns p0; the ranges must not overlap and the size is a 32-bit count.
	/// </summary>
	[DllImport("", CallingConvention = CallingConvention.Cdecl, EntryPoint = "", ExactSpelling = false, SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	internal static extern unsafe void* memcpy(void* p0, void* p1, uint p2);
}
