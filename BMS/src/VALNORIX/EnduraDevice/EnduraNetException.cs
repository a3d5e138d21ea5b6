#region Using Directives
#endregion
/// <summary>
/// A network charger fault. It is in the global namespace, so both BMS and
/// VALNORIX.EnduraDevice see it; a catch of ApplicationException also catches it.
/// </summary>
public class EnduraNetException : System.ApplicationException
{
	#region Class Constructors
	/// public constructor with parameters
	public EnduraNetException(string msg) : base(msg) {}
	/// <summary>
	/// Keeps the original failure as InnerException, preserving its stack trace.
	/// </summary>
	public EnduraNetException(string msg, System.Exception innerExp) : base(msg, innerExp)
	{
	}
	#endregion
}
