/*
 * Static logging helpers that put the tag in square brackets ahead of a message or of the given
 * numbers, then send the text to Debug.Log. Vector overloads print each component separated by
 * commas, and the two-vector overloads wrap each vector in parentheses, so Log("p", new Vector3(1,
 * 2, 3)) prints "[p] = 1, 2, 3". Numbers are formatted by string.Format with the current culture.
 */
using UnityEngine;

public class mylog
{
    public static void Log(string tag, string msg)
    {
        string msgText = string.Format("[{0}] {1}", tag, msg);
        Debug.Log(msgText);
    }

    public static void Log(string tag, UnityEngine.Vector3 vPos)
    {
        string msgText = string.Format("[{0}] = {1}, {2}, {3}", tag, vPos.x, vPos.y, vPos.z);
        Debug.Log(msgText);
    }

    public static void Log(string tag, UnityEngine.Vector3 vPos1, UnityEngine.Vector3 vPos2)
    {
        string msgText = string.Format("[{0}] = ({1}, {2}, {3})({4}, {5}, {6})", tag, vPos1.x, vPos1.y, vPos1.z, vPos2.x, vPos2.y, vPos2.z);
        Debug.Log(msgText);
    }

    public static void Log(string tag, UnityEngine.Vector2 vPos1, UnityEngine.Vector2 vPos2)
    {
        string msgText = string.Format("[{0}] = ({1}, {2})({3}, {4})", tag, vPos1.x, vPos1.y, vPos2.x, vPos2.y);
        Debug.Log(msgText);
    }

    public static void Log(string tag, float x, float y, float z)
    {
        string msgText = string.Format("[{0}] = {1}, {2}, {3}", tag, x, y, z);
        Debug.Log(msgText);
    }

    public static void Log(string tag, float x, float y)
    {
        string msgText = string.Format("[{0}] = {1}, {2}", tag, x, y);
        Debug.Log(msgText);
    }

    public static void Log(string tag, float x)
    {
        string msgText = string.Format("[{0}] = {1}", tag, x);
        Debug.Log(msgText);
    }

    /// <summary>
    /// The int overload prints whole numbers directly instead of converting them and sending them
    /// through the float overload.
    /// </summary>
    public static void Log(string tag, int x)
    {
        string msgText = string.Format("[{0}] = {1}", tag, x);
        Debug.Log(msgText);
    }
}

public class CMyLog
{
}
