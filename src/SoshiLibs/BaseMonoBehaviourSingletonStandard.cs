using UnityEngine;
using SoshiLibs.Generic;

namespace SoshiLibs.SoshiUnity
{
	/// <summary>
	/// A MonoBehaviour whose static instance is the live one: each copy takes it over in Awake.
	/// </summary>
	public class BaseMonoBehaviourSingletonStandard<T> : MonoBehaviour where T : MonoBehaviour
	{
		public static T instance { get; private set; }

		protected virtual void Awake()
		{
			instance = this as T;
		}
	}

	/// <summary>
	/// A component that runs a state machine: it makes the controller in Awake, hands the
	/// machine's state changes to _onStateChanged and updates the current state every frame.
	/// </summary>
	public class BaseFSMControllerCompSingletonStandard<M, C, E> :
		BaseMonoBehaviourSingletonStandard<BaseFSMControllerCompSingletonStandard<M, C, E>>
		where M : BaseFSMModel, new()
		where C : BaseFSMController<M, C, E>, new()
		where E : struct
	{
		public C controller { get; private set; }

		protected override void Awake()
		{
			base.Awake();

			controller = new C();
			controller.onStateChanged = _onStateChanged;

			_submAwake();
		}

		protected virtual void Start()
		{
			_submStart();
		}

		protected virtual void Update()
		{
			controller.update();
		}

		protected virtual void _submAwake()
		{
		}

		protected virtual void _submStart()
		{
		}

		protected virtual void _onStateChanged(BaseFSMControllerEventStateChanged<E> eventData)
		{
		}
	}
}
