using System.Collections;
using WelroRix.Singletons;
using WelroRix.Unity.Extensions;

namespace WelroRix.Unity
{
	/// <summary>
	/// Singleton MonoBehavior that acts as a coroutiner to start and stop Coroutines that are not currently running.
	/// </summary>
	public class Coroutiner : MonoBehaviourSingletonLazy<Coroutiner>
	{
		/// <summary>
		/// Unity Awake method, overridden to set the name of the GameObject for easier identification.
		/// </summary>
		protected override void Awake()
		{
			// The singleton base runs first, then the GameObject is renamed so it is easy to find
			// in the hierarchy.
			base.Awake();
			name = "Coroutiner";
		}

		/// <summary>
		/// Starts a coroutine and stores the reference in the specified reference variable.
		/// </summary>
		/// <param name="r_coroVariable">Reference variable to store the reference to the started coroutine.</param>
		/// <param name="_coroutine">The coroutine to be started.</param>
		/// <param name="_bStopPrevious">If true, the previously running coroutine (if any) will be stopped before starting a new one.</param>
		public static void StartCoroutineRef(ref IEnumerator r_coroVariable, IEnumerator _coroutine, bool _bStopPrevious = true)
		{
			// Runs on the shared Instance, so the coroutine lives with that object, not with the
			// caller. The started routine is stored through the ref parameter.
			Instance.StartCoroutine(ref r_coroVariable, _coroutine, _bStopPrevious);
		}

		/// <summary>
		/// Stops a coroutine and clears the reference variable.
		/// </summary>
		/// <param name="r_coroVariable">Reference variable storing the coroutine to be stopped.</param>
		public static void StopCoroutineRef(ref IEnumerator r_coroVariable)
		{
			// A coroutine can only be stopped on the MonoBehaviour that started it, so this must
			// be given the variable that StartCoroutineRef filled.
			Instance.StopCoroutine(ref r_coroVariable);
		}
	}
}
