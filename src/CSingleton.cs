/*
 * Gives each MonoBehaviour type T one lazily built instance that is static per closed generic
 * type. The first read of Inst creates a GameObject, names it for a few known types, keeps it
 * across scene loads and adds T to it. Unity's null check treats a destroyed component as null, so
 * a later read builds a fresh object.
 */
using UnityEngine;

public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T	_Inst	;

    public static T Inst
    {
        get
        {
            if (_Inst == null)
            {
                GameObject obj = new GameObject();
                if (typeof(T) == typeof(GUITracer))
                    obj.name = "=> GUI Debug Tracer";
                else if (typeof(T) == typeof(CSoundMgr))
                    obj.name = "=> SSoundMgr";
                else if (typeof(T) == typeof(CServerConn))
                    obj.name = "=> ServerConn";
                else if (typeof(T) == typeof(CLocalSave))
                    obj.name = "=> LocalSave";
                else if (typeof(T) == typeof(CGPGMgr))
                    obj.name = "=> Google Play Game Service";
                else if (typeof(T) == typeof(CMasterControl))
                    obj.name = "=> Game Master";

                DontDestroyOnLoad(obj);
                _Inst = obj.AddComponent(typeof(T)) as T;
            }

            return _Inst;
        }
    }
}
