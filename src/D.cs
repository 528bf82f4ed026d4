/*
 * Static logging helpers that format a message with string.Format and send it to the Unity console
 * as a log, warning or error. Their Conditional attributes make the compiler drop each call,
 * including the evaluation of its arguments, unless a listed symbol is defined where the call is
 * compiled.
 */
using UnityEngine;
using System.Diagnostics;

public class D
{
    /// <summary>
    /// Kept when any of the three level symbols is defined. With only DEBUG_LEVEL_LOG defined, log
    /// calls remain while warn and error calls are removed.
    /// </summary>
    [Conditional("DEBUG_LEVEL_LOG")]
    [Conditional("DEBUG_LEVEL_WARN")]
    [Conditional("DEBUG_LEVEL_ERROR")]
        public static void log( string format, params object[] paramList )
        {
            UnityEngine.Debug.Log( string.Format( format, paramList ) );
        }
    
    
        [Conditional("DEBUG_LEVEL_WARN")]
    [Conditional("DEBUG_LEVEL_ERROR")]
        public static void warn( string format, params object[] paramList )
        {
            UnityEngine.Debug.LogWarning( string.Format( format, paramList ) );
        }
    
    
        [Conditional("DEBUG_LEVEL_ERROR")]
        public static void error( string format, params object[] paramList )
        {
            UnityEngine.Debug.LogError( string.Format( format, paramList ) );
        }
    
    
        [Conditional("DEBUG_LEVEL_LOG")]
        [Conditional("UNITY_EDITOR")]
        public static void assert( bool condition )
        {}
    
    
        [Conditional("DEBUG_LEVEL_LOG")]
        [Conditional("UNITY_EDITOR")]
        public static void assert( bool condition, string assertString )
        {}
    
    
        [Conditional("DEBUG_LEVEL_LOG")]
        [Conditional("UNITY_EDITOR")]
        public static void assert( bool condition, string assertString, bool pauseOnFail )
        {
            // A failed check logs an error, and when pauseOnFail is true it also pauses play mode
            // in the editor through Debug.Break.
            if( !condition )
            {
                UnityEngine.Debug.LogError( "assert failed! " + assertString );
                if( pauseOnFail )
                    UnityEngine.Debug.Break();
            }
        }
    
    
        [Conditional("DEBUG_LEVEL_WARN")]
        [Conditional("DEBUG_LEVEL_ERROR")]
        [Conditional("DEBUG_LEVEL_LOG")]
        public static void logObject( object obj )
        {
            Prime31.Utils.logObject( obj );
        }
}
