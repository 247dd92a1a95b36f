// Stand-in for the mesh baker plug-in: the scripts only import its DigitalOpus.MB.Core namespace, so this placeholder type is all it holds.
namespace DigitalOpus.MB.Core {
	public class MB3_MeshBaker {
	}
}
