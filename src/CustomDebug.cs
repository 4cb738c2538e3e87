/*
 * A static log method whose empty body makes every call do nothing.
 */
using UnityEngine;

public class CustomDebug : MonoBehaviour { 
    public static void log( object message ) 
    {
    }
}
