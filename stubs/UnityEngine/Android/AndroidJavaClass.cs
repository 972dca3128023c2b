// Stand-in for the engine's AndroidJavaClass (UnityEngine): a Java class on an Android device (see
// AndroidJavaObject: calls are logged and answer default values).
namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
