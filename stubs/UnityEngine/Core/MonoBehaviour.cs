// Stand-in for Unity's MonoBehaviour (engine stand-in: coroutines on the core frame loop).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine);
        }

        /// <summary>
        /// Unlike Unity, no overload passes a value, so a one-parameter method receives null.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, Engine.Call(this, m, m.GetParameters().Length == 0 ? null : new object[1]) as IEnumerator);
        }
    }
}
