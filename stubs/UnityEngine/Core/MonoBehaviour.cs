// Stand-in for UnityEngine.MonoBehaviour, Coroutine, YieldInstruction, WaitForSeconds (Unity 4 engine API).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnableCalled;

		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Engine.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public static void print(object message) { Engine.Say(message == null ? "Null" : message.ToString()); }
	}

	public class YieldInstruction { }

	// Resumes the coroutine once its object is done (no longer KeepWaiting).
	internal interface IYieldWait { bool KeepWaiting { get; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal Coroutine() { }
		internal readonly System.Collections.Generic.Stack<IEnumerator> stack = new System.Collections.Generic.Stack<IEnumerator>();
		internal MonoBehaviour script;
		internal bool done;
		internal object waitingOn;
		internal float resumeAt;
		internal int yieldFrame;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
