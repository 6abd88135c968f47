// Stand-in for Unity's UnityEngine.MonoBehaviour: a script whose Awake, Start, Update and FixedUpdate are found by name.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Yielded values are ignored: the routine resumes each frame, unlike Unity, which
            // honours WaitForSeconds.
            if (routine.MoveNext())
                PlayerLoop.coroutines.Add(routine);
            return new Coroutine();
        }

        internal void Call(string method)
        {
            for (System.Type type = GetType(); type != null; type = type.BaseType)
            {
                MethodInfo found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
                if (found != null)
                {
                    found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }
}
