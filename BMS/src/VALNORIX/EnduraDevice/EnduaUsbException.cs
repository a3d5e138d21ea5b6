/*
 * Defines an application exception type of its own, so callers can catch it apart from other
 * errors; every constructor passes its arguments unchanged to ApplicationException.
 */
#region Using Directives
#endregion
namespace VALNORIX.EnduraDevice
{
public class EnduaUsbException : System.ApplicationException
{
	#region Class Constructors
	/// public constructor
	public EnduaUsbException() {}
	/// public constructor with parameters
	public EnduaUsbException(string msg) : base(msg) {}
	/// protected constructor
	protected EnduaUsbException(System.Runtime.Serialization.SerializationInfo info, 
								System.Runtime.Serialization.StreamingContext context) : base(info,context) {}
	/// <summary>
	/// Keeps the causing exception as InnerException, so its stack trace survives the wrap.
	/// </summary>
	public EnduaUsbException(string msg, System.Exception innerExp) : base(msg, innerExp)
	{ 
	}
	#endregion
}
}
