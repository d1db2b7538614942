/*
 * Reserves a 16-byte, 8-byte-packed block of raw storage whose only exposed member is a reference
 * to its first byte, reached through the implicit conversion.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[DebuggerDisplay("GetAddressString() Count = {Length()}")]
[StructLayout(LayoutKind.Explicit, Size = 16, Pack = 8)]
[UnsafeValueType]
public struct QuadStorage
{
	[FieldOffset(0)]
	private byte dummy_item;

	[SpecialName]
	public static ref byte op_Implicit(ref QuadStorage ia)
	{
		return ref ia.dummy_item;
	}
}
