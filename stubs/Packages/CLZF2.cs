// Replacement for the CLZF2 compressor: the work is done by System.IO.Compression.
using System.IO;
using System.IO.Compression;

/// <summary>
/// The bytes are a raw Deflate stream, not the LZF format the real CLZF2 writes, so data from one
/// cannot be read by the other.
/// </summary>
public static class CLZF2
{
	public static byte[] Compress(byte[] input)
	{
		MemoryStream output = new MemoryStream();
		using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Optimal)) deflate.Write(input, 0, input.Length);
		return output.ToArray();
	}

	public static byte[] Decompress(byte[] input)
	{
		MemoryStream output = new MemoryStream();
		using (DeflateStream inflate = new DeflateStream(new MemoryStream(input), CompressionMode.Decompress)) inflate.CopyTo(output);
		return output.ToArray();
	}
}
