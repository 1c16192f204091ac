/*
 * Checks the managed TSMaster interop declarations against raw byte layouts and calling
 * conventions by acting as the native side. Record tests write bytes at fixed offsets into zeroed
 * buffers and read them back with Marshal.PtrToStructure, so each offset pins a field's position
 * under packed layout. Callback tests turn managed delegates into native function pointers, call
 * them through unmanaged function-pointer casts, then check what the delegate saw and wrote back.
 * The diagnostics test goes the other way, wrapping UnmanagedCallersOnly methods as delegates.
 * Each test uses only its own buffers and state.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace TSMaster.Tests
{
	// Each test plays the native TSMaster side: it fills records at their packed offsets and calls
	// callbacks through their function pointers, or stands for a native function itself.
	public unsafe class JobTests
	{
		[Fact]
		public void DatabaseRecords()
		{
			// These are exact packed sizes, so adding, removing or resizing any field fails here
			// before the offset checks below.
			Assert.Equal(1040, Marshal.SizeOf<TMPDBECUProperties>());
			Assert.Equal(1092, Marshal.SizeOf<TMPDBFrameProperties>());
			Assert.Equal(1052, Marshal.SizeOf<TMPDBPDUProperties>());
			Assert.Equal(1056, Marshal.SizeOf<TMPDBProperties>());
			Assert.Equal(1156, Marshal.SizeOf<TMPDBSignalProperties>());
			byte* native = stackalloc byte[1156];
			new Span<byte>(native, 1156).Clear();
			// Bytes 28 and 29 land in FCANSignal.FCANSgnType and FIsIntel. The leading bytes stay
			// zero, so FSignalType must read back as stCANSignal from a zero value.
			native[28] = 1;
			native[29] = 2;
			*(int*)(native + 30) = 12;
			*(int*)(native + 34) = 16;
			*(double*)(native + 38) = 0.25;
			*(double*)(native + 46) = -40;
			// FName is a 512-byte array starting at 132. Its unused tail stays zero, which the
			// read below trims.
			Encoding.ASCII.GetBytes("EngineSpeed", new Span<byte>(native + 132, 512));
			var signal = Marshal.PtrToStructure<TMPDBSignalProperties>((IntPtr)native);
			Assert.Equal(TSignalType.stCANSignal, signal.FSignalType);
			Assert.Equal((1, 2, 12, 16, 0.25, -40.0), (signal.FCANSignal.FCANSgnType, signal.FCANSignal.FIsIntel, signal.FCANSignal.FStartBit, signal.FCANSignal.FLength, signal.FCANSignal.FFactor, signal.FCANSignal.FOffset));
			Assert.Equal("EngineSpeed", Encoding.ASCII.GetString(signal.FName).TrimEnd('\0'));
		}

		[Fact]
		public void AutoSARHooks()
		{
			var received = new TLIBCANFD();
			TOnAutoSARE2ECanEvt onE2E = (ref TLIBCANFD ACAN, uint ADataId, ref ulong AValue) =>
			{
				received = ACAN;
				AValue = ADataId;
				for (int i = 0; i < ACAN.FDLC; i++)
					AValue += ACAN.FData[i];
			};
			// The 83 bytes hold the packed TLIBCANFD: FIdxChn at 0, FIsEdl at 4, FDLC at 6,
			// FIdentifier at 7, FTimeUs at 11 and 64 data bytes from 19. The last data byte
			// therefore sits at 82.
			byte* frame = stackalloc byte[83];
			new Span<byte>(frame, 83).Clear();
			frame[0] = 1;
			frame[4] = 1;
			frame[6] = 8;
			*(int*)(frame + 7) = 0x1A5;
			*(long*)(frame + 11) = 123456;
			for (int i = 0; i < 8; i++)
				frame[19 + i] = (byte)(i + 1);
			// Setting FData[63] shows that all 64 data bytes are marshaled, not only the first
			// FDLC bytes.
			frame[82] = 0xEE;
			ulong value = 0;
			((delegate* unmanaged[Stdcall]<byte*, uint, ulong*, void>)Marshal.GetFunctionPointerForDelegate(onE2E))(frame, 0x100, &value);
			// The function pointer alone does not root the delegate, so it must stay reachable
			// until the native call returns.
			GC.KeepAlive(onE2E);
			// The hook adds the data id to the eight data bytes: 0x100 + (1+2+…+8) = 0x100 + 36.
			Assert.Equal(0x100UL + 36, value);
			Assert.Equal((1, 1, 8, 0x1A5, 123456L, 0xEE), (received.FIdxChn, received.FIsEdl, received.FDLC, received.FIdentifier, received.FTimeUs, received.FData[63]));
		}

		[Fact]
		public void LogReadingAndReplay()
		{
			string name = null;
			byte[] data = null;
			TReadBLFSystemVarCallback onSystemVar = (IntPtr AObj, ref TLIBSystemVar ASysVar, double AProgress100, byte* AToTerminate) =>
			{
				name = Marshal.PtrToStringAnsi(ASysVar.FName);
				data = new byte[ASysVar.FDataCapacity];
				Marshal.Copy(ASysVar.FData, data, 0, data.Length);
				*AToTerminate = (byte)(AProgress100 >= 50 ? 1 : 0);
			};
			// With 8-byte pointers, 36 bytes cover the packed TLIBSystemVar: a long at 0, an int
			// at 8, uints at 12 and 16, and the FName and FData pointers at 20 and 28.
			byte* sysVar = stackalloc byte[36];
			byte toTerminate = 0;
			// fixed keeps the name and data buffers pinned while the callback dereferences their
			// addresses.
			fixed (byte* varName = "Engine.Speed\0"u8)
			fixed (byte* varData = new byte[] { 0x10, 0x27, 0, 0 })
			{
				*(long*)sysVar = 1000;
				*(int*)(sysVar + 8) = 1;
				*(uint*)(sysVar + 12) = 13;
				*(uint*)(sysVar + 16) = 4;
				*(IntPtr*)(sysVar + 20) = (IntPtr)varName;
				*(IntPtr*)(sysVar + 28) = (IntPtr)varData;
				((delegate* unmanaged[Stdcall]<IntPtr, byte*, double, byte*, void>)Marshal.GetFunctionPointerForDelegate(onSystemVar))(IntPtr.Zero, sysVar, 50, &toTerminate);
			}
			GC.KeepAlive(onSystemVar);
			Assert.Equal("Engine.Speed", name);
			// The bytes 0x10, 0x27, 0, 0 read little-endian as 0x2710, which is 10000.
			Assert.Equal(10000, BitConverter.ToInt32(data));
			// Progress 50 meets the callback's >= 50 test, so the callback writes 1 through
			// AToTerminate.
			Assert.Equal(1, toTerminate);
		}

		[Fact]
		public void Sockets()
		{
			string endPoints = null;
			byte[] received = null;
			// The endpoints arrive as strings, so the NUL-terminated buffers below must marshal to
			// them. The data comes with an explicit size and needs no terminator.
			TSSocketReceiveEventV3 onReceive = (IntPtr AObj, int ASocket, int AResult, string ADstEndPoint, string ASrcEndPoint, byte* AData, int ASize) =>
			{
				endPoints = ADstEndPoint + " <- " + ASrcEndPoint;
				received = new ReadOnlySpan<byte>(AData, ASize).ToArray();
			};
			fixed (byte* dst = "127.0.0.1:5000\0"u8)
			fixed (byte* src = "127.0.0.1:6000\0"u8)
			fixed (byte* data = "ping"u8)
				((delegate* unmanaged[Stdcall]<IntPtr, int, int, byte*, byte*, byte*, int, void>)Marshal.GetFunctionPointerForDelegate(onReceive))(IntPtr.Zero, 3, 0, dst, src, data, 4);
			GC.KeepAlive(onReceive);
			Assert.Equal("127.0.0.1:5000 <- 127.0.0.1:6000", endPoints);
			Assert.Equal("ping"u8.ToArray(), received);

			var addresses = (Src: new Tip_addr_t(), Dest: new Tip_addr_t(), Ttl: (byte)0);
			// Unlike the Stdcall callbacks above, this hook is invoked with the Cdecl convention.
			// It copies both addresses out of its ref parameters.
			lwip_tcp_presend_callback onPresend = (int sock, IntPtr p, ref Tip_addr_t src, ref Tip_addr_t dest, byte ttl, byte tos) => addresses = (src, dest, ttl);
			byte* source = stackalloc byte[24];
			byte* destination = stackalloc byte[24];
			new Span<byte>(source, 24).Clear();
			new Span<byte>(destination, 24).Clear();
			*(uint*)source = 0x0100007F;
			*(uint*)(destination + 12) = 0x01000000;
			*(uint*)(destination + 16) = 2;
			*(uint*)(destination + 20) = 6;
			((delegate* unmanaged[Cdecl]<int, IntPtr, byte*, byte*, byte, byte, void>)Marshal.GetFunctionPointerForDelegate(onPresend))(3, IntPtr.Zero, source, destination, 64, 0);
			GC.KeepAlive(onPresend);
			// Each 24-byte Tip_addr_t has four uint words at 0 to 12, a zone at 16 and FType at
			// 20. The destination's word 3 therefore reads 0x01000000, and its FType must equal
			// IPADDR_TYPE_V6.
			Assert.Equal(0x0100007Fu, addresses.Src.ip4Or6.addr[0]);
			Assert.Equal((0x01000000u, 2u, lwip_ip_addr_type.IPADDR_TYPE_V6), (addresses.Dest.ip4Or6.addr[3], addresses.Dest.ip4Or6.zone, (lwip_ip_addr_type)addresses.Dest.FType));
			Assert.Equal(64, addresses.Ttl);
		}

		/// <summary>
		/// Stands in for the native create function. It writes AChnIndex + 10 as the module index
		/// and packs the three IsStd flags into bits 0, 1 and 2 of the result.
		/// </summary>
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		static int NativeCanCreate(int* pDiagModuleIndex, uint AChnIndex, byte ASupportFDCAN, byte AMaxDLC, uint ARequestID, int ARequestIDIsStd, uint AResponseID, int AResponseIDIsStd, uint AFunctionID, int AFunctionIDIsStd)
		{
			*pDiagModuleIndex = (int)AChnIndex + 10;
			return ARequestIDIsStd + 2 * AResponseIDIsStd + 4 * AFunctionIDIsStd;
		}

		/// <summary>
		/// Forms a reply from the request: the first byte plus 0x40, the remaining request bytes
		/// echoed, then the module index appended. The reported size is the request size + 1.
		/// </summary>
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		static int NativeRequestAndGetResponse(int ADiagModuleIndex, byte* AReqDataArray, int AReqDataSize, byte* AResponseDataArray, int* AResponseDataSize)
		{
			AResponseDataArray[0] = (byte)(AReqDataArray[0] + 0x40);
			for (int i = 1; i < AReqDataSize; i++)
				AResponseDataArray[i] = AReqDataArray[i];
			AResponseDataArray[AReqDataSize] = (byte)ADiagModuleIndex;
			*AResponseDataSize = AReqDataSize + 1;
			return 0;
		}

		[Fact]
		public void Diagnostics()
		{
			// The function-pointer casts take the addresses of the UnmanagedCallersOnly methods.
			// Wrapping them in the declared delegate types sends the calls below through the
			// delegates' marshaling.
			var create = Marshal.GetDelegateForFunctionPointer<Ttsdiag_can_create>((IntPtr)(delegate* unmanaged[Stdcall]<int*, uint, byte, byte, uint, int, uint, int, uint, int, int>)&NativeCanCreate);
			var request = Marshal.GetDelegateForFunctionPointer<Ttstp_can_request_and_get_response>((IntPtr)(delegate* unmanaged[Stdcall]<int, byte*, int, byte*, int*, int>)&NativeRequestAndGetResponse);
			int module = -1;
			// true, false, true arrive as 1, 0, 1, giving 1 + 0 + 4 = 5. The module index becomes
			// channel 2 + 10 = 12.
			Assert.Equal(1 + 4, create(ref module, 2, 1, 64, 0x7E0, true, 0x7E8, false, 0x7DF, true));
			Assert.Equal(12, module);
			byte[] response = new byte[8];
			int responseSize = response.Length;
			fixed (byte* req = new byte[] { 0x22, 0xF1, 0x90 })
			fixed (byte* resp = response)
				Assert.Equal(0, request(module, req, 3, resp, ref responseSize));
			// 0x22 + 0x40 = 0x62, followed by F1 90 echoed and module 12 appended, for a returned
			// length of 4.
			Assert.Equal(new byte[] { 0x62, 0xF1, 0x90, 12 }, response[..responseSize]);
		}

		[Fact]
		public void SignalTesterAndMetrics()
		{
			// TSignalTesterItemState is 20 packed bytes: three int codes at 0, 4 and 8, and
			// EventTimeUs as a long at 12.
			byte* item = stackalloc byte[20];
			*(int*)item = 3;
			*(int*)(item + 4) = 1;
			*(int*)(item + 8) = 12;
			*(long*)(item + 12) = 5000000;
			var state = Marshal.PtrToStructure<TSignalTesterItemState>((IntPtr)item);
			Assert.Equal(TSignalTesterLifecycle.stlCompleted, (TSignalTesterLifecycle)state.Lifecycle);
			Assert.Equal(TSignalTesterTestResult.sttrFailed, (TSignalTesterTestResult)state.TestResult);
			Assert.Equal(TSignalTesterFailReason.tfrSignalValueOutOfRange, (TSignalTesterFailReason)state.FailReason);
			Assert.Equal(5000000, state.EventTimeUs);

			// Only the count at 0, min at 8, mean at 32 and max event timestamp at 64 are set. The
			// rest of the 72-byte snapshot stays zero.
			byte* metric = stackalloc byte[72];
			new Span<byte>(metric, 72).Clear();
			*(ulong*)metric = 3;
			*(long*)(metric + 8) = -5;
			*(double*)(metric + 32) = 2.5;
			*(long*)(metric + 64) = 777;
			var snapshot = Marshal.PtrToStructure<TTSMetricIntegerSnapshot>((IntPtr)metric);
			Assert.Equal((3UL, -5L, 2.5, 777L), (snapshot.FCount, snapshot.FMinValue, snapshot.FMean, snapshot.FMaxEventTimestamp));
		}

		[Fact]
		public void EventHooks()
		{
			string names = null;
			Tdds_after_serialize_callback afterSerialize = (uint AIdxChn, string ATypeName, string ATopicName, byte* AOriData, uint AOriLength, byte* ANewData, ref uint ANewLength) =>
			{
				names = ATypeName + "/" + ATopicName;
				ANewData[0] = (byte)AIdxChn;
				for (int i = 0; i < AOriLength; i++)
					ANewData[i + 1] = AOriData[i];
				ANewLength = AOriLength + 1;
				return 0;
			};
			byte* newData = stackalloc byte[8];
			// newLength goes in as the 8-byte capacity and comes back as 3 + 1 = 4. The check
			// therefore reads channel 5 followed by x, y, z.
			uint newLength = 8;
			fixed (byte* typeName = "Pose\0"u8)
			fixed (byte* topic = "rt/pose\0"u8)
			fixed (byte* original = "xyz"u8)
				Assert.Equal(0, ((delegate* unmanaged[Stdcall]<uint, byte*, byte*, byte*, uint, byte*, uint*, int>)Marshal.GetFunctionPointerForDelegate(afterSerialize))(5, typeName, topic, original, 3, newData, &newLength));
			GC.KeepAlive(afterSerialize);
			Assert.Equal("Pose/rt/pose", names);
			Assert.Equal(new byte[] { 5, (byte)'x', (byte)'y', (byte)'z' }, new ReadOnlySpan<byte>(newData, (int)newLength).ToArray());
		}
	}
}
