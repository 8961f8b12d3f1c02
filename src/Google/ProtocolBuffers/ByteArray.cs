using System;

namespace Google.ProtocolBuffers
{
	/// <summary>
	/// Byte array utilities.
	/// </summary>
	internal static class ByteArray
	{
		private const int CopyThreshold = 12;

		/// <summary>
		/// Determines which copy routine to use based on the number of bytes to be copied.
		/// </summary>
		public static void Copy(byte[] src, int srcOffset, byte[] dst, int dstOffset, int count)
		{
			// Counts of 12 or fewer, including zero or negative, take the per-byte loop; larger
			// ones use Buffer.BlockCopy.
			if (count > CopyThreshold)
			{
				Buffer.BlockCopy(src, srcOffset, dst, dstOffset, count);
			}
			else
			{
				ByteCopy(src, srcOffset, dst, dstOffset, count);
			}
		}

		public static void ByteCopy(byte[] src, int srcOffset, byte[] dst, int dstOffset, int count)
		{
			int stop = srcOffset + count;
			for (int i = srcOffset; i < stop; i++)
			{
				dst[dstOffset++] = src[i];
			}
		}

		/// <summary>
		/// Reverses in place; empty and one-byte arrays stay unchanged.
		/// </summary>
		public static void Reverse(byte[] bytes)
		{
			int begin = 0;
			int end = bytes.Length - 1;
			while (begin  < end)
			{
				byte tmp = bytes[begin];
				bytes[begin] = bytes[end];
				bytes[end] = tmp;
				begin++;
				end--;
			}
		}
	}
}
