/*
 * Builds and tests layer bitmasks, with one bit per layer index.
 */
using UnityEngine;

public class LayerMaskHelper
{
	public static int OnlyIncluding( params int[] layers ) 
	{
		return MakeMask( layers );
	}
	
	public static int EverythingBut( params int[] layers )
	{
		// Sets the bits of every layer except the given ones.
		return ~MakeMask( layers );
	}
	
	public static bool ContainsLayer( LayerMask layerMask, int layer )
	{
		return ( layerMask.value & 1 << layer ) == 0 ? false : true;
	}
	
	private static int MakeMask( params int[] layers ) 
	{
		int layerMask = 0;
		foreach (int layer in layers) 
		{
			// Layers 3 and 8 give 0x108. Masking with 31 keeps the shift inside 32 bits, so layer
			// 33 maps to bit 1.
			layerMask |= 1 << ( layer & 31 );
		}
		return layerMask;
	}
}
