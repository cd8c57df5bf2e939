/*
 * Exposes the most recently awakened instance through a static accessor, with one slot for each
 * closed type T. It is null until some Awake runs. Subclasses that override Awake must call the
 * base.
 */
using UnityEngine;

namespace DorroRix
{
    public class MonoSingletonBase<T> : MonoBehaviour where T : class
    {

        static T singleTonObject = null;        

        public virtual void Awake()
        {
            singleTonObject = this as T;
        }

        //------------------------------------
        // get member var
        //------------------------------------
        public static T instance
        {
            get
            {
                return singleTonObject;
            }
        }
    }
}
