/*
 * A MonoBehaviour whose only member is an empty OnApplicationQuit handler.
 */
using UnityEngine;

namespace MapEditor
{
    public class ContainerExportObj : MonoBehaviour
    {
        void OnApplicationQuit()
        {
            
        }
    }

}
