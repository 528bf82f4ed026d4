/*
 * MonoBehaviour with a static ApplyEditorChanges method that does nothing when called.
 */
using UnityEngine;

public class EditorDebug : MonoBehaviour
{
    
    public static void ApplyEditorChanges()
    {
    }
}
