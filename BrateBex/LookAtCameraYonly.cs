/*
 * Turns the object each frame to face a camera around the vertical axis only, preferring
 * Camera.main and otherwise keeping the first enabled camera found.
 */
using UnityEngine;

public class LookAtCameraYonly : MonoBehaviour {

    Camera cm;

    void Update()
    {
        // Searches again only when the cached camera is gone or disabled; if no camera is enabled,
        // the frame is skipped.
        if ( cm == null || !cm.enabled )
        {
            for( int i = 0; i < Camera.allCameras.Length; i++ )
            {
                if( Camera.allCameras[ i ] && Camera.allCameras[ i ].enabled )
                {
                    cm = Camera.allCameras[ i ];
                    break;
                }
            }
            if (cm == null || !cm.enabled) 
                return;
        }

        if( Camera.main != null && cm != Camera.main )
            cm = Camera.main;

        Vector3 originalAngles = transform.eulerAngles;
        transform.LookAt(cm.transform.position);
        // Restores the original x and z angles so that only the yaw from LookAt is kept.
        transform.eulerAngles = new Vector3(originalAngles.x, transform.eulerAngles.y, originalAngles.z);
    }
}
