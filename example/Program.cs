// Example: a C# caller of the TSMaster API types. The native TSMaster library is not part of this
// project, so this program plays its side: it fills a database record at its packed offsets, and
// calls an AUTOSAR E2E hook through the function pointer that a caller would hand the library.
using System;
using System.Runtime.InteropServices;
using System.Text;
using TSMaster;

unsafe
{
	int size = Marshal.SizeOf<TMPDBSignalProperties>();
	IntPtr native = Marshal.AllocHGlobal(size);
	// AllocHGlobal leaves memory uninitialized; clearing it zeroes every field not written below
	// and leaves NUL bytes after the name.
	new Span<byte>((void*)native, size).Clear();
	byte* record = (byte*)native;
	*(int*)(record + 30) = 24;
	*(int*)(record + 34) = 16;
	*(double*)(record + 38) = 0.125;
	*(double*)(record + 46) = -40;
	Encoding.ASCII.GetBytes("EngineSpeed", new Span<byte>(record + 132, 512));
	// PtrToStructure copies the record, so freeing the buffer next leaves signal intact.
	var signal = Marshal.PtrToStructure<TMPDBSignalProperties>(native);
	Marshal.FreeHGlobal(native);
	Console.WriteLine($"signal {Encoding.ASCII.GetString(signal.FName).TrimEnd('\0')}: {signal.FSignalType}, start bit {signal.FCANSignal.FStartBit}, length {signal.FCANSignal.FLength}, factor {signal.FCANSignal.FFactor}, offset {signal.FCANSignal.FOffset}");

	TOnAutoSARE2ECanEvt onE2E = (ref TLIBCANFD ACAN, uint ADataId, ref ulong AValue) =>
	{
		// AValue is a ref and is reset before summing: 0x10 * (0 + 1 + ... + 7) = 448.
		AValue = 0;
		for (int i = 0; i < ACAN.FDLC; i++)
			AValue += ACAN.FData[i];
	};
	var frame = new TLIBCANFD { FIsDataFrame = 1, FIsStdFrame = 1, FDLC = 8, FIdentifier = 0x123, FData = new byte[64] };
	for (int i = 0; i < 8; i++)
		frame.FData[i] = (byte)(0x10 * i);
	IntPtr nativeFrame = Marshal.AllocHGlobal(Marshal.SizeOf<TLIBCANFD>());
	// false: the fresh buffer holds no earlier structure to release.
	Marshal.StructureToPtr(frame, nativeFrame, false);
	const uint dataId = 0x42;
	ulong value = 0;
	((delegate* unmanaged[Stdcall]<IntPtr, uint, ulong*, void>)Marshal.GetFunctionPointerForDelegate(onE2E))(nativeFrame, dataId, &value);
	// The delegate must outlive the call made through its function pointer.
	GC.KeepAlive(onE2E);
	Marshal.FreeHGlobal(nativeFrame);
	Console.WriteLine($"E2E frame 0x{frame.FIdentifier:X} data id 0x{dataId:X}: value {value}");
}
