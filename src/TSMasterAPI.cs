/*
 * Mirrors a native library's data structures, enums and callback signatures for use through
 * interop. Every struct uses sequential layout with Pack = 1, so fields sit back to back with no
 * padding, and the managed layout must match the native one byte for byte. Fixed-size arrays are
 * marshalled inline through ByValArray, and IntPtr fields stay raw pointers that callers read with
 * Marshal. The delegate types carry UnmanagedFunctionPointer so they can be handed to native code
 * as callbacks. Several structs embed others inline: the signal properties hold CAN, LIN and
 * FlexRay descriptions, and the network device holds address structs.
 */
using System;
using System.Runtime.InteropServices;

namespace TSMaster
{
	/// <summary>
	/// Layout with Pack = 1 puts the seven single-byte flags at offsets 0 to 6, FIdentifier at 7,
	/// FTimeUs at 11 and FData at 19, for 83 bytes in total. Adding, removing or reordering a field
	/// shifts every later offset.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TLIBCANFD
	{
		public byte FIdxChn;

		public byte FIsTx;

		public byte FIsDataFrame;

		public byte FIsStdFrame;

		public byte FIsEdl;

		public byte FIsBrs;

		public byte FDLC;

		public int FIdentifier;

		public long FTimeUs;

		/// <summary>
		/// FData is always marshalled inline as 64 bytes, whatever the frame carries. When the
		/// struct is passed to native code, the managed array should be allocated with length 64,
		/// because an embedded array whose length differs from SizeConst fails to marshal.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
		public byte[] FData;
	}

	/// <summary>
	/// The struct has 20 bytes of scalar fields followed by two pointer-sized fields, so it is 36
	/// bytes in a 64-bit process and 28 in a 32-bit one.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TLIBSystemVar
	{
		public long FTimeUs;

		public int FType;

		public uint FNameCapacity;

		public uint FDataCapacity;

		/// <summary>
		/// FName and FData are raw native pointers, not managed buffers. Reading what they point to
		/// needs Marshal calls, and the two capacity fields are the only sizes carried with them.
		/// </summary>
		public IntPtr FName;

		public IntPtr FData;
	}

	/// <summary>
	/// Two flag bytes, two ints and two doubles with no padding give 26 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPCANSignal
	{
		public byte FCANSgnType;

		public byte FIsIntel;

		public int FStartBit;

		public int FLength;

		public double FFactor;

		public double FOffset;
	}

	/// <summary>
	/// Four ints followed by two 512-byte inline arrays give 1040 bytes. Name and comment arrive as
	/// raw bytes that callers convert to text themselves.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPDBECUProperties
	{
		public int FDBIndex;

		public int FECUIndex;

		public int FTxFrameCount;

		public int FRxFrameCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FName;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FComment;
	}

	/// <summary>
	/// FReserved1 at offset 13 keeps FCycleTimeMs at 14, and FFrameType sits at 16. FFRCycleMask is
	/// at 52, FName at 68 and FComment at 580, for 1092 bytes in all.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPDBFrameProperties
	{
		public int FDBIndex;

		public int FECUIndex;

		public int FFrameIndex;

		public byte FIsTx;

		public byte FReserved1;

		public ushort FCycleTimeMs;

		/// <summary>
		/// An enum field marshals as its underlying int, so FFrameType occupies four bytes. A
		/// number from native code that has no declared name still lands here as a TSignalType
		/// value.
		/// </summary>
		public TSignalType FFrameType;

		public byte FCANIsDataFrame;

		public byte FCANIsStdFrame;

		public byte FCANIsEdl;

		public byte FCANIsBrs;

		public int FCANIdentifier;

		public int FCANDLC;

		public int FCANDataBytes;

		public int FLINIdentifier;

		public int FLINDLC;

		public byte FFRChannelMask;

		public byte FFRBaseCycle;

		public byte FFRCycleRepetition;

		public byte FFRIsStartupFrame;

		public ushort FFRSlotId;

		public ushort FFRDLC;

		public ulong FFRCycleMask;

		public int FPDUCount;

		public int FSignalCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FName;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FComment;
	}

	/// <summary>
	/// Four indexes fill offsets 0 to 15, then come FIsTx and a reserved byte that keeps
	/// FCycleTimeMs at 18. FPDUType is at 20, FSignalCount at 24 and the two text arrays from 28,
	/// giving 1052 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPDBPDUProperties
	{
		public int FDBIndex;

		public int FECUIndex;

		public int FFrameIndex;

		public int FPDUIndex;

		public byte FIsTx;

		public byte FReserved1;

		public ushort FCycleTimeMs;

		public TSignalType FPDUType;

		public int FSignalCount;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FName;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FComment;
	}

	/// <summary>
	/// FSupportedChannelMask sits at 16 and the two text arrays span 24 to 1047. FFlags follows at
	/// 1048 and FDBId at 1052, for 1056 bytes in total.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPDBProperties
	{
		public int FDBIndex;

		public int FSignalCount;

		public int FFrameCount;

		public int FECUCount;

		public ulong FSupportedChannelMask;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FName;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FComment;

		public uint FFlags;

		public uint FDBId;
	}

	/// <summary>
	/// The three reserved bytes place FSignalType at offset 24. The CAN, LIN and FlexRay
	/// descriptions are all embedded inline, at 26, 26 and 40 bytes, starting at offsets 28, 54 and
	/// 80, whatever FSignalType holds. The struct totals 1156 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPDBSignalProperties
	{
		public int FDBIndex;

		public int FECUIndex;

		public int FFrameIndex;

		public int FPDUIndex;

		public int FSignalIndex;

		public byte FIsTx;

		public byte FReserved1;

		public byte FReserved2;

		public byte FReserved3;

		public TSignalType FSignalType;

		public TMPCANSignal FCANSignal;

		public TMPLINSignal FLINSignal;

		public TMPFlexRaySignal FFlexRaySignal;

		public int FParentFrameId;

		/// <summary>
		/// FInitValue starts at offset 124, which is not eight-byte aligned, because Pack = 1
		/// inserts no padding.
		/// </summary>
		public double FInitValue;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FName;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
		public byte[] FComment;
	}

	/// <summary>
	/// Four single-byte fields, three ints, two doubles and two more ints give 40 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPFlexRaySignal
	{
		public byte FFRSgnType;

		public byte FCompuMethod;

		public byte FReserved;

		public byte FIsIntel;

		public int FStartBit;

		public int FUpdateBit;

		public int FLength;

		public double FFactor;

		public double FOffset;

		public int FActualStartBit;

		public int FActualUpdateBit;
	}

	/// <summary>
	/// The field layout and 26-byte size are the same as TMPCANSignal, but this is a separate type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TMPLINSignal
	{
		public byte FLINSgnType;

		public byte FIsIntel;

		public int FStartBit;

		public int FLength;

		public double FFactor;

		public double FOffset;
	}

	/// <summary>
	/// A delegate instance passed to native code must stay referenced from managed code for as long
	/// as native code holds the pointer, or the garbage collector may reclaim it. file_name is
	/// marshalled from an ANSI string into a new managed string for each call.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int TMPTacDebugCallback(IntPtr debugger, TMPTacDebugEvent AEvent, [MarshalAs(UnmanagedType.LPStr)] string file_name, int line, IntPtr user_data);

	/// <summary>
	/// Members are numbered 0 to 5 by position, so inserting a member renumbers every later one.
	/// </summary>
	public enum TMPTacDebugEvent
	{
		TAC_EVENT_BREAKPOINT_HIT,
		TAC_EVENT_PAUSED,
		TAC_EVENT_STEP_COMPLETE,
		TAC_EVENT_SCRIPT_END,
		TAC_EVENT_RUNTIME_ERROR,
		TAC_EVENT_TERMINATED
	}

	public enum TMPTacValueType
	{
		TAC_TYPE_NULL,
		TAC_TYPE_INTEGER,
		TAC_TYPE_FLOAT,
		TAC_TYPE_BOOLEAN,
		TAC_TYPE_STRING,
		TAC_TYPE_ARRAY,
		TAC_TYPE_STRUCT,
		TAC_TYPE_FUNCTION,
		TAC_TYPE_UNKNOWN
	}

	/// <summary>
	/// ACAN and AValue are passed by reference. Because TLIBCANFD contains an array, the marshaller
	/// copies it in and copies the handler's changes back out.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnAutoSARE2ECanEvt(ref TLIBCANFD ACAN, uint ADataId, ref ulong AValue);

	/// <summary>
	/// ASrcData is a raw pointer into native memory and can only be read in unsafe code. The
	/// managed side gets no copy of the bytes.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate int TOnAutoSARPDUPreTxEvent(int AChnIdx, [MarshalAs(UnmanagedType.LPStr)] string APDUName, uint AID, uint ASrcDataLength, uint ASrcSecuredDataLength, byte* ASrcData);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TOnAutoSARPDUQueueEvent(int AChnIdx, [MarshalAs(UnmanagedType.LPStr)] string APDUName, ulong ATimestamp, byte AIsTx, uint AID, uint ADataLength, byte* AData);

	/// <summary>
	/// This type and its _API variant have identical signatures, but delegates of different types
	/// do not convert into each other without wrapping.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnIoIPConnection([MarshalAs(UnmanagedType.LPStr)] string AIPAddress, int APort);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnIoIPConnection_API([MarshalAs(UnmanagedType.LPStr)] string AIPAddress, int APort);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnIoIPData(IntPtr APointer, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnIoIPData_API(IntPtr APointer, int ASize);

	/// <summary>
	/// ASize is pointer-sized, so it matches a native size type in both 32-bit and 64-bit
	/// processes.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnRpcData(IntPtr APointer, IntPtr ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnSignalEvent([MarshalAs(UnmanagedType.LPStr)] string ASignalName, long ARawValue, double APhyValue);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TOnUSBPlugEvent([MarshalAs(UnmanagedType.LPStr)] string AVidPid, [MarshalAs(UnmanagedType.LPStr)] string ASerial);

	/// <summary>
	/// AToTerminate is a pointer into native memory that the handler may write through. ASysVar in
	/// the next delegate is passed the same way as AComment here.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TReadBLFRealtimeCommentCallback(IntPtr AObj, ref Trealtime_comment_t AComment, double AProgress100, byte* AToTerminate);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TReadBLFSystemVarCallback(IntPtr AObj, ref TLIBSystemVar ASysVar, double AProgress100, byte* AToTerminate);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TReadProgressCallback(IntPtr AObj, double AProgress100);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TReadUnsupportedCallback(IntPtr AObj, double AProgress100);

	/// <summary>
	/// rppInit, rppReplaying and rppEnded take the values 0, 1 and 2.
	/// </summary>
	public enum TReplayPhase
	{
		rppInit,
		rppReplaying,
		rppEnded
	}

	/// <summary>
	/// Each _Win32 delegate below repeats its counterpart's signature exactly. Which of the two a
	/// registration call accepts is fixed by that call's parameter type.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TSSocketListenEvent(IntPtr AObj, int ASocket, int AClientSocket, int AResult);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TSSocketListenEvent_Win32(IntPtr AObj, int ASocket, int AClientSocket, int AResult);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TSSocketNotifyEvent(IntPtr AObj, int ASocket, int AResult);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void TSSocketNotifyEvent_Win32(IntPtr AObj, int ASocket, int AResult);

	/// <summary>
	/// The remote address and port arrive as plain uints here. The V2 variants replace them with
	/// one endpoint string, and the V3 variants give separate destination and source endpoint
	/// strings.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketReceiveEvent(IntPtr AObj, int ASocket, int AResult, uint AAddr, uint APort, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketReceiveEventV2(IntPtr AObj, int ASocket, int AResult, [MarshalAs(UnmanagedType.LPStr)] string ARemoteEndPoint, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketReceiveEventV2_Win32(IntPtr AObj, int ASocket, int AResult, [MarshalAs(UnmanagedType.LPStr)] string ARemoteEndPoint, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketReceiveEventV3(IntPtr AObj, int ASocket, int AResult, [MarshalAs(UnmanagedType.LPStr)] string ADstEndPoint, [MarshalAs(UnmanagedType.LPStr)] string ASrcEndPoint, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketReceiveEventV3_Win32(IntPtr AObj, int ASocket, int AResult, [MarshalAs(UnmanagedType.LPStr)] string ADstEndPoint, [MarshalAs(UnmanagedType.LPStr)] string ASrcEndPoint, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketReceiveEvent_Win32(IntPtr AObj, int ASocket, int AResult, uint AAddr, uint APort, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketTransmitEvent(IntPtr AObj, int ASocket, int AResult, byte* AData, int ASize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate void TSSocketTransmitEvent_Win32(IntPtr AObj, int ASocket, int AResult, byte* AData, int ASize);

	public enum TSTIMSignalStatus
	{
		sssStopped,
		sssRunning,
		sssPaused
	}

	/// <summary>
	/// This delegate and the three lwip callbacks at the end use Cdecl, while every other delegate
	/// here uses StdCall. In a 32-bit x86 process, a convention that differs from the native
	/// caller's corrupts the stack.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate int TSeekTimeProgressCallback(IntPtr AObj, float AProgress);

	public enum TSignalCheckKind
	{
		sckAlways,
		sckAppear,
		sckStatistics,
		sckRisingEdge,
		sckFallingEdge,
		sckMonotonyRising,
		sckMonotonyFalling,
		sckFollow,
		sckJump,
		sckNoChange,
		sckBaselineFluctuation
	}

	public enum TSignalStatisticsKind
	{
		sskMin,
		sskMax,
		sskAverage,
		sskStdDeviation
	}

	/// <summary>
	/// tfrNoError is 0 and the other members count up by declaration position, ending at 35 for
	/// tfrBaselineFluctuationAboveRange. Inserting a member shifts all the values after it.
	/// </summary>
	public enum TSignalTesterFailReason
	{
		tfrNoError,
		tfrCheckSignalNotExistsInDB,
		tfrMinBiggerThanMax,
		tfrStartTimeBiggerThanEndTime,
		tfrTriggerMinBiggerThanMax,
		tfrSignalCountIs0,
		tfrFollowSignalNotExistsInDB,
		tfrTriggerSignalNotExistsInDB,
		tfrSignalFollowViolation,
		tfrSignalMonotonyRisingViolation,
		tfrSignalMonotonyFallingViolation,
		tfrSignalNoChangeViolation,
		tfrSignalValueOutOfRange,
		tfrCANSignalNotExists,
		tfrLINSignalNotExists,
		tfrFlexRaySignalNotExists,
		tfrSystemVarNotExists,
		tfrSignalTesterStartFailedDueToInvalidConf,
		tfrSignalValueNotExists,
		tfrStatisticsCheckViolation,
		tfrTriggerValueNotExists,
		tfrFollowValueNotExists,
		tfrTriggerValueNeverInRange,
		tfrTimeRangeNotTouched,
		tfrRisingNotDetected,
		tfrFallingNotDetected,
		tfrNotAppeared,
		tfrJumpNotDetected,
		tfrBaselineFluctuationSignalCountInvalid,
		tfrBaselineFluctuationSignalTypeNotSupported,
		tfrBaselineFluctuationStartMissed,
		tfrBaselineFluctuationNotCaptured,
		tfrBaselineFluctuationSampleInvalid,
		tfrBaselineFluctuationRangeOverflow,
		tfrBaselineFluctuationBelowRange,
		tfrBaselineFluctuationAboveRange
	}

	/// <summary>
	/// Three four-byte ints, not enum-typed fields, come first, then an eight-byte timestamp, for
	/// 20 bytes in total.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TSignalTesterItemState
	{
		public int Lifecycle;

		public int TestResult;

		public int FailReason;

		public long EventTimeUs;
	}

	public enum TSignalTesterLifecycle
	{
		stlNotStarted,
		stlTesting,
		stlInterrupted,
		stlCompleted
	}

	/// <summary>
	/// Ten four-byte ints give 40 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TSignalTesterState
	{
		public int Lifecycle;

		public int TestResult;

		public int TotalCount;

		public int NotStartedCount;

		public int TestingCount;

		public int InterruptedCount;

		public int CompletedCount;

		public int NotTestedCount;

		public int FailedCount;

		public int SucceededCount;
	}

	public enum TSignalTesterTestResult
	{
		sttrNotTested,
		sttrFailed,
		sttrSucceeded
	}

	/// <summary>
	/// Values run from 0 to 4. Where this enum is a field type in the database structs, it marshals
	/// as four bytes.
	/// </summary>
	public enum TSignalType
	{
		stCANSignal,
		stLINSignal,
		stSystemVar,
		stFlexRay,
		stEthernet
	}

	/// <summary>
	/// Members are numbered 0 to 6 by position, except sotUnknown, which has an explicit value far
	/// beyond them. Adding members before it therefore does not change its value.
	/// </summary>
	public enum TSupportedObjType
	{
		sotCAN,
		sotLIN,
		sotCANFD,
		sotRealtimeComment,
		sotSystemVar,
		sotFlexRay,
		sotEthernet,
		sotUnknown = 0x0FFFFFFF
	}

	public enum TSymbolMappingDirection
	{
		smdBiDirection,
		smdSgnToSysVar,
		smdSysVarToSgn
	}

	/// <summary>
	/// Nine eight-byte fields give 72 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct TTSMetricIntegerSnapshot
	{
		public ulong FCount;

		public long FMinValue;

		public long FMaxValue;

		public long FCurrValue;

		public double FMean;

		public double FStdDev;

		public long FModifyTimestamp;

		public long FMinEventTimestamp;

		public long FMaxEventTimestamp;
	}

	public enum TTimeRangeTestMode
	{
		trmRelativeMode,
		trmTriggeredMode,
		trmAbsoluteMode
	}

	public enum TTriggerSignalType
	{
		tstCANSignal,
		tstLINSignal,
		tstSystemVar,
		tstFlexRay,
		tstExpression
	}

	/// <summary>
	/// A bool parameter in a delegate marshals by default as a four-byte Win32 BOOL, unlike the
	/// one-byte flag fields used in the structs.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int TTsdiag_set_is_valid(int ADiagModuleIndex, bool AIsValid);

	public enum TUDPFragmentProcessStatus
	{
		ufpsNotFragment,
		ufpsInvalid,
		ufpsProcessing,
		ufpsDone
	}

	/// <summary>
	/// ANewLength is passed by reference, so a value the handler sets reaches the native caller.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate int Tdds_after_serialize_callback(uint AIdxChn, [MarshalAs(UnmanagedType.LPStr)] string ATypeName, [MarshalAs(UnmanagedType.LPStr)] string ATopicName, byte* AOriData, uint AOriLength, byte* ANewData, ref uint ANewLength);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate int Tdds_pre_deserialize_callback(uint AIdxChn, [MarshalAs(UnmanagedType.LPStr)] string ATypeName, [MarshalAs(UnmanagedType.LPStr)] string ATopicName, byte* AOriData, uint AOriLength, byte* ANewData, ref uint ANewLength);

	/// <summary>
	/// The six bytes are marshalled inline, and the managed array must have length 6 when this
	/// struct is passed to native code.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Teth_addr_t
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] addr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tip4_addr_t
	{
		public uint addr;
	}

	/// <summary>
	/// Four uints plus zone give 20 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tip6_addr_t
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public uint[] addr;

		public uint zone;
	}

	/// <summary>
	/// ip4Or6 always takes the 20-byte v6 layout, so FType sits at offset 20 and the struct is 24
	/// bytes whichever address kind it holds.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tip_addr_t
	{
		public Tip6_addr_t ip4Or6;

		public uint FType;
	}

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Trawsocket_close(int s, int AForceExitTimeWait);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Trawsocket_get_errno();

	/// <summary>
	/// The length parameter and the return value are pointer-sized, so they match native size types
	/// in both 32-bit and 64-bit processes.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate IntPtr Trawsocket_recv(int s, IntPtr mem, IntPtr len, int flags);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Trawsocket_setsockopt(int s, int level, int optname, IntPtr optval, uint optlen);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Trawsocket_shutdown(int s, int how);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate IntPtr Trawsocket_write(int s, IntPtr dataptr, IntPtr size);

	/// <summary>
	/// With FComment pointer-sized and FPadding at the end, the struct is 24 bytes in a 32-bit
	/// process and 28 in a 64-bit one.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Trealtime_comment_t
	{
		public long FTimeUs;

		public int FEventType;

		public uint FCapacity;

		public IntPtr FComment;

		public uint FPadding;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Ts_in6_addr
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public uint[] u32_addr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Ts_in_addr
	{
		public uint ts_addr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_addrinfo
	{
		public int ai_flags;

		public int ai_family;

		public int ai_socktype;

		public int ai_protocol;

		public uint ai_addrlen;

		public IntPtr ai_addr;

		public IntPtr ai_canonname;

		public IntPtr ai_next;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_cmsghdr
	{
		public uint cmsg_len;

		public int cmsg_level;

		public int cmsg_type;
	}

	/// <summary>
	/// The 32 inline bytes provide 256 bits.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_fd_set
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
		public byte[] fd_bits;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_hostent
	{
		public IntPtr h_name;

		public IntPtr h_aliases;

		public int h_addrtype;

		public int h_length;

		public IntPtr h_addr_list;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_in_pktinfo
	{
		public uint ipi_ifindex;

		public Ts_in_addr ipi_addr;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_iovec
	{
		public IntPtr iov_base;

		public IntPtr iov_len;
	}

	/// <summary>
	/// Pack = 1 inserts no padding, so reserved0 and reserved1 place msg_iov at offset 16 and
	/// msg_control at 32 in a 64-bit process, keeping both pointers eight-byte aligned. Removing
	/// either reserved field shifts every field after it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_msghdr
	{
		public IntPtr msg_name;

		public uint msg_namelen;

		public uint reserved0;

		/// <summary>
		/// Reading or setting msg_iov requires an unsafe context because it is a typed pointer.
		/// </summary>
		public unsafe Tts_iovec* msg_iov;

		public int msg_iovlen;

		public uint reserved1;

		public IntPtr msg_control;

		public uint msg_controllen;

		public int msg_flags;
	}

	/// <summary>
	/// Three IPv4 fields take 12 bytes and three v6 entries take 60. Adding three ushorts, a
	/// six-byte hardware address and two single bytes gives 86 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_net_device
	{
		public Tip4_addr_t ip_addr;

		public Tip4_addr_t netmask;

		public Tip4_addr_t gw;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
		public Tip6_addr_t[] ip6_addr;

		public ushort mtu;

		public ushort mtu6;

		public ushort vlan;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public byte[] hwaddr;

		public byte flags;

		public byte index;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_pollfd
	{
		public int fd;

		public short events;

		public short revents;
	}

	/// <summary>
	/// The struct is 16 bytes, the same size as Tts_sockaddr_in below, while Tts_sockaddr_in6 is
	/// 28.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_sockaddr
	{
		public byte sa_len;

		public byte sa_family;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 14)]
		public byte[] sa_data;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_sockaddr_in
	{
		public byte sin_len;

		public byte sin_family;

		public ushort sin_port;

		public Ts_in_addr sin_addr;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public byte[] sin_zero;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_sockaddr_in6
	{
		public byte sin6_len;

		public byte sin6_family;

		public ushort sin6_port;

		public uint sin6_flowinfo;

		public Ts_in6_addr sin6_addr;

		public uint sin6_scope_id;
	}

	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct Tts_timeval
	{
		public int tv_sec;

		public int tv_usec;
	}

	/// <summary>
	/// pDiagModuleIndex is passed by reference so native code can write an index back. The other
	/// diag delegates take an index by value.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Ttsdiag_can_create(ref int pDiagModuleIndex, uint AChnIndex, byte ASupportFDCAN, byte AMaxDLC, uint ARequestID, bool ARequestIDIsStd, uint AResponseID, bool AResponseIDIsStd, uint AFunctionID, bool AFunctionIDIsStd);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Ttsdiag_can_delete(int ADiagModuleIndex);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate void Ttsdiag_can_delete_all();

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public delegate int Ttsdiag_set_fdmode(int ADiagModuleIndex, bool AFDMode, bool ASupportBRS, int AMaxDLC);

	/// <summary>
	/// AResponseDataSize is passed by reference, so a length the native side writes there reaches
	/// the caller.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate int Ttstp_can_request_and_get_response(int ADiagModuleIndex, byte* AReqDataArray, int AReqDataSize, byte* AResponseDataArray, ref int AResponseDataSize);

	[UnmanagedFunctionPointer(CallingConvention.StdCall)]
	public unsafe delegate int Ttstp_can_request_and_get_response_functional(int ADiagModuleIndex, byte* AReqDataArray, int AReqDataSize, byte* AResponseDataArray, ref int AResponseDataSize);

	/// <summary>
	/// The values are explicit and not sequential. A member added after IPADDR_TYPE_ANY without a
	/// value of its own would take 47, one past it.
	/// </summary>
	public enum lwip_ip_addr_type
	{
		IPADDR_TYPE_V4,
		IPADDR_TYPE_V6 = 6,
		IPADDR_TYPE_ANY = 0x2E
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void lwip_recv_callback(int sock, IntPtr p, ushort len);

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void lwip_tcp_ack_callback(int sock, IntPtr p, ushort len);

	/// <summary>
	/// src and dest are passed by reference. Tip_addr_t holds an array, so the marshaller copies
	/// these arguments rather than pinning them.
	/// </summary>
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void lwip_tcp_presend_callback(int sock, IntPtr p, ref Tip_addr_t src, ref Tip_addr_t dest, byte ttl, byte tos);
}
