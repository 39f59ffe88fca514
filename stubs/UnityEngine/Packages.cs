// Stand-in for the two Unity packages the scripts call (not their code).
namespace UnityEngine.PostProcessing
{
	// Post-processing's GraphicsUtils: Destroy destroys the object.
	public static class GraphicsUtils
	{
		public static void Destroy(Object obj) { Object.Destroy(obj); }
	}
}

namespace UnityEngine.Purchasing.Security
{
	// In-app purchasing's Obfuscator: a billing stand-in that decodes nothing. By the owner's rule the
	// receipt keys hidden in the tangle classes stay hidden: it hands back a copy of the bytes as given.
	public static class Obfuscator
	{
		public static byte[] DeObfuscate(byte[] data, int[] order, int key) { return (byte[])data.Clone(); }
	}
}
