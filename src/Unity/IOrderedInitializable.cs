namespace WelroRix.Unity
{
	/// <summary>
	/// An item of an <see cref="OrderedInitializer"/>'s list, initialized one after another.
	/// </summary>
	public interface IOrderedInitializable
	{
		/// <summary>
		/// Called in list order from the initializer's Awake; call <paramref name="_finishedCallback"/> once done.
		/// </summary>
		/// <param name="_finishedCallback">Starts the next item.</param>
		void OrderedAwake(OrderedInitializer.InitializationCallback _finishedCallback);

		/// <summary>
		/// Called in list order once the Awake chain and the initializer's Start have run; call <paramref name="_finishedCallback"/> once done.
		/// </summary>
		/// <param name="_finishedCallback">Starts the next item.</param>
		void OrderedStart(OrderedInitializer.InitializationCallback _finishedCallback);
	}
}
