// Stand-in for the engine's AndroidJavaObject (UnityEngine): a Java object on an Android device. There is
// no Java here: each call is logged and answers the type's default value.
namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string m_ClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			m_ClassName = className;
			Debug.Log("AndroidJavaObject: new " + className);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject: " + m_ClassName + "." + methodName);
		}

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			Debug.Log("AndroidJavaObject: " + m_ClassName + "." + fieldName);
			return default(FieldType);
		}
	}
}
