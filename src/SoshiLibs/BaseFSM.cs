namespace SoshiLibs.Generic
{
	/// <summary>
	/// The data a state machine's states share.
	/// </summary>
	public class BaseFSMModel
	{
	}

	/// <summary>
	/// Sent to the machine's component after each change of state.
	/// </summary>
	public class BaseFSMControllerEventStateChanged<E>
	{
		public E stateCurrent;
		public E statePrevious;

		public BaseFSMControllerEventStateChanged(E stateCurrent, E statePrevious)
		{
			this.stateCurrent = stateCurrent;
			this.statePrevious = statePrevious;
		}
	}

	/// <summary>
	/// One state of a machine: awake and start when entered, update each frame, destroy when left.
	/// </summary>
	public abstract class BaseFSMState<M, C, E>
		where M : BaseFSMModel, new()
		where C : BaseFSMController<M, C, E>
		where E : struct
	{
		protected C controller;
		protected E statePrevious;

		public BaseFSMState(C parentController, E previousState)
		{
			controller = parentController;
			statePrevious = previousState;
		}

		public abstract void awake();
		public abstract void destroy();
		public abstract void start();
		public abstract void update();
	}

	/// <summary>
	/// A state machine: each change leaves the current state (destroy), makes the next one through
	/// _stateChange, enters it (awake, start) and tells the component. A state may change state
	/// again while it is entered; the newest state then stays current, and nothing more runs on
	/// the ones it replaced.
	/// </summary>
	public abstract class BaseFSMController<M, C, E>
		where M : BaseFSMModel, new()
		where C : BaseFSMController<M, C, E>
		where E : struct
	{
		public M model = new M();
		public System.Action<BaseFSMControllerEventStateChanged<E>> onStateChanged;

		private BaseFSMState<M, C, E> state;
		private E current;

		protected abstract BaseFSMState<M, C, E> _stateChange(E stateCurrent, E statePrevious);

		public void stateChange(E next)
		{
			E previous = current;

			if (state != null)
				state.destroy();

			current = next;
			BaseFSMState<M, C, E> entered = state = _stateChange(next, previous);

			if (entered == null)
				return;

			entered.awake();
			if (state == entered)
				entered.start();
			if (state == entered && onStateChanged != null)
				onStateChanged(new BaseFSMControllerEventStateChanged<E>(next, previous));
		}

		public void update()
		{
			if (state != null)
				state.update();
		}

		/// <summary>
		/// Leaves the current state; the machine then runs nothing until its next change.
		/// </summary>
		public void destroy()
		{
			BaseFSMState<M, C, E> left = state;
			state = null;

			if (left != null)
				left.destroy();
		}
	}
}
