// A plain stand-in of the TouchScript gesture library, not TouchScript: the two gestures that PanTest
// uses. PanGesture stands in for the touch screen too: the host presses, moves and lifts a finger on it.
using System;
using UnityEngine;

namespace TouchScript.Gestures {
	public class TapGesture : MonoBehaviour { public event EventHandler<EventArgs> Tapped; }
}

namespace TouchScript.Gestures.Simple {
	public class PanGesture : MonoBehaviour {
		public event EventHandler<EventArgs> PanStarted, Panned, PanCompleted;
		public Vector3 WorldTransformCenter;
		bool panning;

		public void Cancel () => panning = false;
		public void Press (Vector3 point) { WorldTransformCenter = point; panning = true; PanStarted?.Invoke (this, EventArgs.Empty); }
		public void Move (Vector3 point) { if (panning) { WorldTransformCenter = point; Panned?.Invoke (this, EventArgs.Empty); } }
		public void Lift (Vector3 point) { if (panning) { WorldTransformCenter = point; panning = false; PanCompleted?.Invoke (this, EventArgs.Empty); } }
	}
}
