// Stand-in for the CnControls touch-stick plug-in: one named axis a virtual stick sets.
namespace CnControls {
	public class VirtualAxis {
		public string Name { get; private set; }
		public float Value { get; set; }

		public VirtualAxis (string name) {
			Name = name;
		}
	}
}
