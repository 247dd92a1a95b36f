// Stand-in for the CnControls touch-stick plug-in: axis values from registered virtual sticks, else from the engine's input.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls {
	public class CnInputManager {
		static readonly List<VirtualAxis> axes = new List<VirtualAxis> ();

		public static void RegisterVirtualAxis (VirtualAxis virtualAxis) {
			if (!axes.Contains (virtualAxis)) axes.Add (virtualAxis);
		}

		public static void UnregisterVirtualAxis (VirtualAxis virtualAxis) {
			axes.Remove (virtualAxis);
		}

		public static float GetAxis (string axisName) {
			foreach (VirtualAxis axis in axes) {
				if (axis.Name == axisName && axis.Value != 0f) return axis.Value;
			}
			return Input.GetAxis (axisName);
		}
	}
}
