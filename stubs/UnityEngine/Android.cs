// Stand-in for Unity's Android Java bridge: each call is printed ("java: buy 1#0"), nothing runs.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>
        /// Unity's constructor is public and takes a Java class name plus arguments; this stub's is
        /// internal and only prints.
        /// </summary>
        internal AndroidJavaObject(string name)
        {
            Engine.Print("java: " + name);
        }

        public void Call(string methodName, params object[] args)
        {
            Engine.Print("java: " + methodName + " " + string.Join(" ", args));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base("class " + className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject("static " + fieldName);
        }
    }
}
