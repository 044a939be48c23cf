// Stand-in for Unity's MonoBehaviour (engine stand-in: coroutines and Invoke on the core frame loop).
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = Engine.FindMethod(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Coroutines.Start(this, Engine.Call(this, m, m.GetParameters().Length == 0 ? null : new object[1]) as IEnumerator, methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in Coroutines.running)
                if (ReferenceEquals(co.owner, this) && co.routine == routine) co.done = true;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) routine.done = true;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Coroutines.running)
                if (ReferenceEquals(co.owner, this) && co.methodName == methodName) co.done = true;
        }

        public void StopAllCoroutines()
        {
            Coroutines.StopAll(this);
        }

        public void Invoke(string methodName, float time)
        {
            Coroutines.AddInvoke(this, methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Coroutines.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke()
        {
            foreach (Coroutines.InvokeEntry e in Coroutines.invokes)
                if (ReferenceEquals(e.owner, this)) e.cancelled = true;
        }

        public void CancelInvoke(string methodName)
        {
            foreach (Coroutines.InvokeEntry e in Coroutines.invokes)
                if (ReferenceEquals(e.owner, this) && e.methodName == methodName) e.cancelled = true;
        }

        public bool IsInvoking()
        {
            foreach (Coroutines.InvokeEntry e in Coroutines.invokes)
                if (ReferenceEquals(e.owner, this) && !e.cancelled) return true;
            return false;
        }

        public bool IsInvoking(string methodName)
        {
            foreach (Coroutines.InvokeEntry e in Coroutines.invokes)
                if (ReferenceEquals(e.owner, this) && e.methodName == methodName && !e.cancelled) return true;
            return false;
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }
}
